/*
 * Both methods have empty bodies, and the Conditional attribute drops calls to them when
 * UNITY_EDITOR is not defined.
 */
using UnityEngine;
using FluentBehaviourTree;

public static class BehaviourTreeVisualizerRuntimeHelper
{
	[System.Diagnostics.Conditional ("UNITY_EDITOR")]
	public static void AddTree(string name, BehaviourTreeNode tree, Transform associatedObject = null) {
	}

	[System.Diagnostics.Conditional ("UNITY_EDITOR")]
	public static void RemoveTree(BehaviourTreeNode tree) {
	}
}

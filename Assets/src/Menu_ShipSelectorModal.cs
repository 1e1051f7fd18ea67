/*
 * A menu that only exposes a ship template field.
 */
using TorlaNex.RocketBoy.Contracts;
using DG.Tweening;
using UnityEngine;

public class Menu_ShipSelectorModal : Menu
{
	public GameObject shipTemplate;
}

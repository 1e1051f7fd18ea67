/*
 * Builds the command table once by reflection in the static constructor, so every later lookup is
 * a dictionary hit. InvokeCommand takes a line already split into words, resolves the first word
 * to a method, converts the remaining words one per parameter with Convert, fills unsupplied
 * optional parameters from their defaults, and calls the static method.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Finds the static methods tagged [ConsoleCommand] and calls one for a typed line: the first word
/// names the command, the next words are its arguments, converted to the parameter types. Words
/// beyond the last parameter are joined onto it when it is a string.
/// </summary>
public class ConsoleCommandInvoker : MonoBehaviour
{
    /// <summary>
    /// Lookups ignore case, so "Help" and "help" name one command; a later method tagged with the
    /// same command name replaces an earlier one here.
    /// </summary>
    static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Holds one help line per tagged method, sorted ordinally so that lines sharing a category
    /// prefix end up next to each other.
    /// </summary>
    public static readonly string[] commandsList;

    static ConsoleCommandInvoker()
    {
        var lines = new List<string>();
        foreach (var type in typeof(ConsoleCommandInvoker).Assembly.GetTypes())
        {
            // Only static methods are collected, because InvokeCommand calls them with a null
            // target.
            foreach (var method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attribute = (ConsoleCommand)Attribute.GetCustomAttribute(method, typeof(ConsoleCommand));
                if (attribute == null)
                {
                    continue;
                }
                commands[attribute.command] = method;
                lines.Add(string.Format("[{0}] {1} - {2}", attribute.category, Usage(attribute.command, method), attribute.description));
            }
        }
        lines.Sort(StringComparer.Ordinal);
        commandsList = lines.ToArray();
    }

    /// <summary>
    /// For a method (int count, string name) tagged "give", this returns "give &lt;count:Int32&gt;
    /// &lt;name:String&gt;".
    /// </summary>
    static string Usage(string command, MethodInfo method)
    {
        var parameters = method.GetParameters();
        if (parameters.Length == 0)
        {
            return command;
        }
        return command + " " + string.Join(" ", parameters.Select(p => string.Format("<{0}:{1}>", p.Name, p.ParameterType.Name)).ToArray());
    }

    /// <summary>
    /// words[0] is the command; empty words (from repeated blanks) are skipped.
    /// </summary>
    public void InvokeCommand(string[] words)
    {
        // Splitting on single spaces leaves empty strings wherever blanks repeat; they are removed
        // here so they are not read as arguments.
        var parts = words.Where(w => !string.IsNullOrEmpty(w)).ToArray();
        if (parts.Length == 0)
        {
            return;
        }

        MethodInfo method;
        if (!commands.TryGetValue(parts[0], out method))
        {
            Debug.LogWarning("Unknown command: " + parts[0] + " (type cmds for the list)");
            return;
        }

        var parameters = method.GetParameters();
        var given = parts.Length - 1;
        var lastIsString = parameters.Length > 0 && parameters[parameters.Length - 1].ParameterType == typeof(string);
        // Extra words are only accepted when the last parameter is a string, since that is the
        // only case where they can be joined into one argument.
        if (given > parameters.Length && !lastIsString)
        {
            throw new ArgumentException("Too many arguments. Usage: " + Usage(parts[0], method));
        }

        var arguments = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            if (i >= given)
            {
                if (!parameters[i].IsOptional)
                {
                    throw new ArgumentException("Missing argument " + parameters[i].Name + ". Usage: " + Usage(parts[0], method));
                }
                arguments[i] = parameters[i].DefaultValue;
            }
            else if (i == parameters.Length - 1 && given > parameters.Length)
            {
                // For parameters (int, string) and words ["say","3","hello","there"], given is 3;
                // at i = 1 this joins parts[2..3] into "hello there".
                arguments[i] = string.Join(" ", parts, i + 1, given - i);
            }
            else
            {
                arguments[i] = Convert(parts[i + 1], parameters[i].ParameterType);
            }
        }

        // Any exception the command throws reaches the caller wrapped in a
        // TargetInvocationException.
        method.Invoke(null, arguments);
    }

    static object Convert(string word, Type type)
    {
        if (type == typeof(string))
        {
            return word;
        }
        if (type == typeof(bool))
        {
            switch (word.ToLowerInvariant())
            {
                case "on":
                case "1":
                case "true":
                    return true;
                case "off":
                case "0":
                case "false":
                    return false;
            }
            throw new ArgumentException(word + " cannot be converted to a boolean");
        }
        if (type.IsEnum)
        {
            // The match ignores case, and numeric text is accepted as well.
            return Enum.Parse(type, word, true);
        }
        // The invariant culture makes "1.5" parse the same on every locale; text that does not fit
        // the type throws.
        return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }
}

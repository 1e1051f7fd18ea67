/*
 * Method attribute that carries a command string and a description, plus a category that defaults
 * to "generic" when none is passed.
 */
using System;
[AttributeUsage(AttributeTargets.Method)]
public class ConsoleCommand : Attribute
{
    public string command;
    public string description;
    public string category;
    public ConsoleCommand(string command, string description, string category = "generic")
    {
        this.command = command;
        this.description = description;
        this.category = category;
    }
}

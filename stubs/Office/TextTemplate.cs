// Stand-in helper for the Office stubs (replaces Word/Excel document storage).
// A template is a text file; a field is a line holding exactly its name, or "name=value" once filled.
using System;
using System.IO;

internal static class TextTemplate
{
    static int FindLine(string[] lines, string name)
    {
        for (int i = 0; i < lines.Length; i++)
            if (lines[i] == name || lines[i].StartsWith(name + "="))
                return i;
        return -1;
    }

    public static void CheckField(string path, string name)
    {
        if (FindLine(File.ReadAllLines(path), name) < 0)
            throw new ArgumentException("No field named " + name + " in " + path);
    }

    public static string GetValue(string path, string name)
    {
        string[] lines = File.ReadAllLines(path);
        int i = FindLine(lines, name);
        if (i < 0)
            throw new ArgumentException("No field named " + name + " in " + path);
        return lines[i] == name ? "" : lines[i].Substring(name.Length + 1);
    }

    public static void SetValue(string path, string name, string value)
    {
        string[] lines = File.ReadAllLines(path);
        int i = FindLine(lines, name);
        if (i < 0)
            throw new ArgumentException("No field named " + name + " in " + path);
        lines[i] = name + "=" + value;
        File.WriteAllLines(path, lines);
    }
}

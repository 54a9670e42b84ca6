/*
 * Saves and loads byte files at persistentDataPath/dir/name; saving creates the directory first
 * and overwrites any existing file, and reading returns null when the file is absent.
 */
using System.IO;
using UnityEngine;

// 本地文件：保存在 Application.persistentDataPath 下
public static class ToolFile
{
	static string GetPath(string dir, string name)
	{
		return Path.Combine(Application.persistentDataPath, dir, name);
	}

	public static void SaveByte(string dir, string name, byte[] bytes)
	{
		string path = GetPath(dir, name);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, bytes);
	}

	// 没有文件时返回null
	public static byte[] ReadByte(string dir, string name)
	{
		string path = GetPath(dir, name);
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}
}

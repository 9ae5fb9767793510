/*
 * Resolves the folder of the executing assembly and a per-user application data folder, which is
 * created on first request.
 */
using System;
using System.Reflection;

namespace IxtaTo.Common 
{
	public static class Functions 
	{
		public static String AppPath()
		{
			string myPath = Assembly.GetExecutingAssembly().Location; 
			// Keeps the trailing separator, so "C:\app\x.dll" becomes "C:\app\".
			return myPath.Substring(0, myPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1 ); 
		}
		public static String GetDataDirectory()
		{
			String path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "BattleNetwork") + System.IO.Path.DirectorySeparatorChar;

			if(!System.IO.Directory.Exists(path))
			{
				System.IO.Directory.CreateDirectory(path);
			}
			return path;
		}
	}
}

using System;
using System.Reflection;

namespace IxtaTo.Common 
{
	public static class Functions 
	{
		public static String AppPath()
		{
			string myPath = Assembly.GetExecutingAssembly().Location; 
			return myPath.Substring(0, myPath.LastIndexOf("\\")+1 ); 
		}
		public static String GetDataDirectory()
		{
			String path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\BattleNetwork\";

			if(!System.IO.Directory.Exists(path))
			{
				System.IO.Directory.CreateDirectory(path);
			}
			return path;
		}
	}
}

using System;
using System.Text;

namespace RulerFlick
{
	//==============================
	// 起動：起動シーンを組んでタイトルまで回し、標準入力の行で操作する（入力が尽きたら終わる）
	//==============================
	public static class Program
	{
		public static int Main( string[] _args )
		{
			Console.OutputEncoding = Encoding.UTF8;
			Boot.Start();
			string line;
			while( ( line = Console.ReadLine() ) != null ){
				if( Boot.Run( line ) == null ){
					break;
				}
			}
			return 0;
		}
	}
}

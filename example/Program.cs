/*
 * Builds the boot scene with Boot.Start, then passes each line read from standard input to
 * Boot.Run until Host.QuitRequested is set; when input runs out, the loop sends "quit" instead.
 */
using System;
using System.Text;
using UnityEngine;

namespace RulerFlick
{
	//==============================
	// 起動：起動シーンを組んでタイトルまで回し、標準入力の行で操作する（quit か入力が尽きたら、アプリを終えて終わる）
	//==============================
	public static class Program
	{
		public static int Main( string[] _args )
		{
			Console.OutputEncoding = Encoding.UTF8;
			Boot.Start();
			// 入力が尽きたら quit と同じ（Application.Quit で PlayerPrefs を書く）
			while( !Host.QuitRequested ){
				Boot.Run( Console.ReadLine() ?? "quit" );
			}
			return 0;
		}
	}
}

/*
 * Console host that calls Commands.Start, prints the command list, then echoes each line read from
 * standard input and hands it to Commands.Execute until input ends or Execute returns false.
 */
using System;

//===============================================================
/// <summary>
/// Unity の代わりにゲームを動かす。標準入力からコマンドを読む
/// </summary>
//===============================================================
public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Commands.Start();
		Console.WriteLine("yudora: tap NAME | slide NAME VALUE | touch X Y | wait S | type TEXT | show | quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Commands.Execute(line, Console.Out)) break;
		}
	}
}

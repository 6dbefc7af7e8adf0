/*
 * Reads commands from standard input and plays the scene with them: Main loads the scene once
 * through Begin, then passes each line to Command until input ends. Every command except show sets
 * the touch input and advances the engine by frames. Input.touches keeps its value between
 * commands, so a touch given by down stays pressed through later waits until up clears it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// シーン「prototype」を読み込み、標準入力のコマンドでタッチして遊ぶ
/// </summary>
public static class Program
{
	const string Commands = "commands: down X Y | move X Y | up | wait N | restart | show";

	static void Main()
	{
		Begin();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	/// <summary>
	/// シーンを読み込み、最初のフレームを進める
	/// </summary>
	public static void Begin()
	{
		Prototype.Register();
		Application.LoadLevel("prototype");
		Engine.Frame();
	}

	/// <summary>
	/// 一行のコマンドを行う（読めない行にはコマンドの一覧を返す）
	/// </summary>
	public static void Command(string line)
	{
		// A blank line leaves no words, so words[0] throws IndexOutOfRangeException and the
		// command list is printed, as it is for a missing number or one that float.Parse or
		// int.Parse cannot read.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words[0])
			{
				case "down":
				case "move":
					// down and move do the same thing: they set one touch at screen pixel X Y.
					Input.touches = new[] { new Touch { position = new Vector2(float.Parse(words[1]), float.Parse(words[2])) } };
					Engine.Frame();
					break;
				case "up":
					Input.touches = new Touch[0];
					Engine.Frame();
					break;
				case "wait":
					for (int i = int.Parse(words[1]); i > 0; i--)
					{
						Engine.Frame();
					}
					break;
				case "restart":
					//UIのボタンからと同じく呼ぶ
					GameSystem.I.LoadScene();
					Engine.Frame();
					break;
				case "show":
					Show();
					break;
				default:
					throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine(Commands);
		}
	}

	/// <summary>
	/// アクティブなGameObjectごとに名前、位置、z角度、色、テキストを出す
	/// </summary>
	static void Show()
	{
		foreach (var gameObject in Engine.objects.Where(g => g.activeInHierarchy))
		{
			var position = gameObject.transform.position;
			var sprite = gameObject.GetComponent<SpriteRenderer>();
			var text = gameObject.GetComponent<Text>();
			Console.WriteLine($"{gameObject.name} ({position.x:0.00}, {position.y:0.00}) {gameObject.transform.eulerAngles.z:0.#}°" + (sprite == null ? "" : " " + sprite.color) + (text == null ? "" : $" \"{text.text}\""));
		}
	}
}

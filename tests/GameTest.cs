using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player as a new run would: PlayerPrefs and the statics of the scripts and the stand-ins back to their
/// first values, then the menu.
/// </summary>
public abstract class GameTest
{
	static Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

	StringWriter output = new StringWriter();

	protected Player player;

	/// <summary>
	/// Records the first value of every static field of the scripts and the stand-ins, before any test runs.
	/// </summary>
	static GameTest()
	{
		foreach (Type type in typeof(timer).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!type.IsGenericTypeDefinition && !field.IsLiteral && !field.IsInitOnly)
				{
					firstValues[field] = field.GetValue(null);
				}
			}
		}
	}

	protected GameTest()
	{
		foreach (KeyValuePair<FieldInfo, object> first in firstValues)
		{
			first.Key.SetValue(null, first.Value);
			(first.Value as IDictionary)?.Clear();
			(first.Value as IList)?.Clear();
		}
		Console.SetOut(output);
		player = new Player();
	}

	/// <summary>
	/// Runs the commands and returns what the player printed.
	/// </summary>
	protected string Run(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines)
		{
			player.Run(line);
		}
		return output.ToString();
	}

	protected bool Shown(string name)
	{
		return player.Find(name).activeInHierarchy;
	}

	protected string Text(string name)
	{
		return player.Find(name).GetComponent<Text>().text;
	}

	protected T Get<T>(string name)
	{
		return player.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// From the menu into level 1 with car 1, past the objectives.
	/// </summary>
	protected string StartLevel()
	{
		return Run("click Play", "click Next", "click ObjectivesNext", "click OK");
	}
}

/*
 * Turns a tab-separated text asset into a list of row objects: Sheet.Read<T> loads the Resources
 * asset named after T without "Row", matches each header cell to a public field of T by exact
 * name, and converts each later cell to that field's type with the invariant culture, so
 * ConfigsRow reads Configs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace GoogleFu
{
	/// <summary>
	/// Reads a sheet's rows from Resources/<row type less "Row">: tab-separated text whose first line names the fields.
	/// </summary>
	public static class Sheet
	{
		public static List<T> Read<T> () where T : new()
		{
			// Carriage returns are stripped first so files with CRLF endings split the same way
			// and the last column keeps no trailing \r.
			string[] lines = Resources.Load<TextAsset> (typeof (T).Name.Replace ("Row", "")).text.Replace ("\r", "").Split ('\n');
			FieldInfo[] fields = lines[0].Split ('\t').Select (typeof (T).GetField).ToArray ();
			List<T> rows = new List<T> ();
			// Empty lines, like the one after a final newline, are skipped.
			foreach (string line in lines.Skip (1).Where (l => l != ""))
			{
				string[] cells = line.Split ('\t');
				object row = new T ();
				for (int i = 0; i < fields.Length; i++)
					fields[i].SetValue (row, Convert.ChangeType (cells[i], fields[i].FieldType, CultureInfo.InvariantCulture));
				rows.Add ((T)row);
			}
			return rows;
		}
	}

	public class StringRow
	{
		public string _key;
		public string _fr;
	}

	public class ConfigsRow
	{
		public int _multiplechoicequestionsdefaulttime;
		public int _maxturns;
		public string _board;
	}

	public class TrueFalseQuestionRow
	{
		public string _question;
		public bool _rightanswer;
	}

	public class MultipleChoiceQuestionRow
	{
		public string _question;
		public string _answer1;
		public string _answer2;
		public string _answer3;
		public int _rightanswer;
	}

	public class ImageMultipleChoiceQuestionRow : MultipleChoiceQuestionRow
	{
		public string _image;
	}

	public class FunFactRow
	{
		public string _text;
	}

	public class LevelRow
	{
		public string _levelname;
	}
}

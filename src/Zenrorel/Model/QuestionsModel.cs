using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zenrorel.Model
{
	/// <summary>
	/// The questions of each kind, read from Resources on first use.
	/// </summary>
	public class QuestionsModel : BaseModel
	{
		private Dictionary<Type, IList> questions = new Dictionary<Type, IList> ();

		public T FindRandomQuestion<T> () where T : new()
		{
			IList rows;
			if (!questions.TryGetValue (typeof (T), out rows))
			{
				rows = GoogleFu.Sheet.Read<T> ();
				questions[typeof (T)] = rows;
			}
			return (T)rows[UnityEngine.Random.Range (0, rows.Count)];
		}
	}
}

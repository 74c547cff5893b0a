/*
 * Tells whether a question was answered right; a timeout counts as wrong.
 */
namespace Zenrorel.Events
{
	public class QuestionAnsweredEventArgs : System.EventArgs
	{
		public QuestionAnsweredEventArgs (bool isRight)
		{
			IsRight = isRight;
		}

		public bool IsRight { get; private set; }
	}
}

/*
 * Declares the handler signature for question-answered events, receiving the sender and
 * QuestionAnsweredEventArgs.
 */
namespace Zenrorel.Events {
	public delegate void QuestionAnsweredHandler (object sender, QuestionAnsweredEventArgs e);
}

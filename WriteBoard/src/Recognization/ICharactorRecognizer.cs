/*
 * Named handwriting recognizer that turns an ink StrokeCollection into an array of strings.
 */
using System.Windows.Ink;

namespace Cynebex.Drawing.Recognization
{
	public interface ICharactorRecognizer
	{
		string Name { get; }

		string[] Recognize(StrokeCollection strokes);
	}
}

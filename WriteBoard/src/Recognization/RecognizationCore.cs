using System.Collections.Generic;
using System.Windows.Ink;

namespace Cynebex.Drawing.Recognization
{
    /// <summary>
    /// The shape recogniser behind RecognizationService: the ink-analysis recogniser in drawing
    /// mode, keeping the alternates of the last sketch.
    /// </summary>
    public class RecognizationCore
    {
        public static RecognizationCore Instance { get; } = new RecognizationCore();

        private readonly ICharactorRecognizer recognizer = new DefaultRecognizer();

        public IEnumerable<string> Alternates { get; private set; } = Constants.EmptyAlternates;

        public void Recognize(StrokeCollection strokes)
        {
            Alternates = recognizer.Recognize(strokes);
        }
    }
}

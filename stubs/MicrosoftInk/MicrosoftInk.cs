// Stand-in for Microsoft.Ink.dll (the Tablet PC SDK ink recognisers, a Windows COM component that no
// NuGet package serves). Only the members CharacterRecognition calls. It keeps the ink strokes, but
// there is no handwriting recogniser behind it: a background recognition reports
// RecognitionStatus.ProcessFailed, so the candidate list stays as it is.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Ink
{
    public enum RecognitionStatus
    {
        NoError = 0,
        ProcessFailed = 8
    }

    public class Stroke
    {
    }

    public class Strokes
    {
        private readonly List<Stroke> items = new List<Stroke>();
        public int Count => items.Count;
        public void Add(Stroke stroke) { items.Add(stroke); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }
    }

    public class Ink
    {
        public Strokes Strokes { get; } = new Strokes();

        /// <summary>
        /// The points are ignored and the stroke is empty in this stub, unlike Microsoft.Ink, where
        /// CreateStroke builds the stroke from those points.
        /// </summary>
        public Stroke CreateStroke(System.Drawing.Point[] points)
        {
            var stroke = new Stroke();
            Strokes.Add(stroke);
            return stroke;
        }
    }

    public class Recognizers
    {
        public Recognizer GetDefaultRecognizer() { return new Recognizer(); }
        public Recognizer GetDefaultRecognizer(int lcid) { return new Recognizer(); }
    }

    public class Recognizer
    {
        public RecognizerContext CreateRecognizerContext() { return new RecognizerContext(); }
    }

    public class RecognitionAlternate
    {
    }

    public class RecognitionAlternates : IEnumerable<RecognitionAlternate>
    {
        private readonly List<RecognitionAlternate> items = new List<RecognitionAlternate>();
        public IEnumerator<RecognitionAlternate> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RecognitionResult
    {
        public RecognitionAlternates GetAlternatesFromSelection() { return new RecognitionAlternates(); }
    }

    public class RecognizerContextRecognitionWithAlternatesEventArgs : EventArgs
    {
        public RecognizerContextRecognitionWithAlternatesEventArgs(RecognitionStatus status, RecognitionResult result)
        {
            RecognitionStatus = status;
            Result = result;
        }
        public RecognitionStatus RecognitionStatus { get; }
        public RecognitionResult Result { get; }
    }

    public delegate void RecognizerContextRecognitionWithAlternatesEventHandler(object sender, RecognizerContextRecognitionWithAlternatesEventArgs e);

    public class RecognizerContext
    {
        public Strokes Strokes { get; set; } = new Strokes();
        public event RecognizerContextRecognitionWithAlternatesEventHandler RecognitionWithAlternates;

        public void BackgroundRecognizeWithAlternates(object customData)
        {
            // In this stub the event is raised at once on the calling thread, with ProcessFailed
            // and a null Result, unlike Microsoft.Ink, which recognises the strokes in the
            // background and raises the event later.
            RecognitionWithAlternates?.Invoke(this, new RecognizerContextRecognitionWithAlternatesEventArgs(RecognitionStatus.ProcessFailed, null));
        }

        public void StopBackgroundRecognition() { }
    }
}

// Stand-in for IAWinFX.dll/IACore.dll (Windows Ink Analysis, types in System.Windows.Ink), which no
// NuGet package serves. Only the members the recognisers call. There is no shape or handwriting
// analyser behind it: the strokes given to it are not kept, Analyze() is never Successful and no
// alternate is offered.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Ink
{
    public enum StrokeType
    {
        Unspecified,
        Writing,
        Drawing
    }

    public class AnalysisStatus
    {
        public bool Successful { get; internal set; }
    }

    public class AnalysisAlternate
    {
        public string RecognizedString { get; internal set; }
        public int InkRecognitionConfidence { get; internal set; }
    }

    public class AnalysisAlternateCollection : IEnumerable<AnalysisAlternate>
    {
        private readonly List<AnalysisAlternate> items = new List<AnalysisAlternate>();
        public IEnumerator<AnalysisAlternate> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class InkAnalyzer : IDisposable
    {
        public void AddStroke(Stroke stroke, int languageId) { }
        public void SetStrokeType(Stroke stroke, StrokeType type) { }
        public AnalysisStatus Analyze() { return new AnalysisStatus { Successful = false }; }
        public AnalysisAlternateCollection GetAlternates() { return new AnalysisAlternateCollection(); }
        public void Dispose() { }
    }
}

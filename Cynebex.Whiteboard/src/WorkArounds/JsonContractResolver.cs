/*
 * Narrows what Json.NET serializes. The WPF path segment types registered in the static
 * constructor keep only the listed geometry properties. Every other type loses any property whose
 * type name starts with RelayCommand. ElementViewModelBase uses it through the settings it passes
 * for Clone.
 */
using Cynebex.Whiteboard.ViewModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Cynebex.Whiteboard.WorkArounds
{
    public class JsonContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Filled once in the static constructor and only read afterward. Keys are exact types, so
        /// a subclass of a listed segment falls through to the general filter.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, List<string>> _typePropertyNames;
        static JsonContractResolver()
        {
            _typePropertyNames = new ConcurrentDictionary<Type, List<string>>();
            _typePropertyNames[typeof(ArcSegment)] = new List<string> { "Point", "Size", "RotationAngle", "IsLargeArc", "SweepDirection" };
            _typePropertyNames[typeof(BezierSegment)] = new List<string> { "Point1", "Point2", "Point3" };
            _typePropertyNames[typeof(LineSegment)] = new List<string> { "Point" };
            _typePropertyNames[typeof(PolyBezierSegment)] = new List<string> { "Points" };
            _typePropertyNames[typeof(PolyLineSegment)] = new List<string> { "Points" };
            _typePropertyNames[typeof(PolyQuadraticBezierSegment)] = new List<string> { "Points" };
            _typePropertyNames[typeof(QuadraticBezierSegment)] = new List<string> { "Point1", "Point2" };
        }
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var props = base.CreateProperties(type, memberSerialization);
            if (_typePropertyNames.TryGetValue(type, out var propNames))
            {
                // For example, LineSegment keeps only Point, and inherited PathSegment properties
                // such as IsStroked are dropped. The RelayCommand filter is not applied to these
                // listed types.
                return props.Where(x => propNames.Contains(x.PropertyName)).ToList();
            }
            // Matching on the name prefix also catches generic forms, since RelayCommand<object>
            // has the type name "RelayCommand`1".
            return props.Where(x => !x.PropertyType.Name.StartsWith("RelayCommand")).ToList();
           
        }
    }
}

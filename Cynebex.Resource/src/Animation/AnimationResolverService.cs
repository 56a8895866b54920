/*
 * Maps each AnimationTypes value to a resolver object that builds a WPF Storyboard for a
 * UIElement. The constructor fills the Resolvers dictionary once. Resolve looks up the resolver by
 * the part's Type and hands it the element and the mode flag, then returns whatever Storyboard
 * that resolver builds. Some enum values share a visual family under different names: Scale goes
 * to ZoomResolver, and both RotateIn and DisolveIn use resolvers with other names. A type with no
 * entry gives null instead of a storyboard, so callers must check the result before beginning it.
 */
using Cynebex.Data.Model;
using Cynebex.Resource.Animation.Resolvers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation
{
    public class AnimationResolverService : IServiceProvider
    {
        public AnimationResolverService()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each enum value can be
            // registered only once. A new animation type needs its own Add line here, or Resolve
            // will return null for it.
            Resolvers = new Dictionary<Cynebex.Data.Model.AnimationTypes, Resolvers.IResolver>();
            Resolvers.Add(AnimationTypes.Drop, new DropResolver());
            Resolvers.Add(AnimationTypes.FadeIn, new FadeInResolver());
            Resolvers.Add(AnimationTypes.ZoomIn, new ZoomInResolver());
            Resolvers.Add(AnimationTypes.CeaseIn, new CeaseInResolver());
            Resolvers.Add(AnimationTypes.FadeOut, new FadeOutResolver());
            Resolvers.Add(AnimationTypes.CeaseOut, new CeaseOutResolver());
            Resolvers.Add(AnimationTypes.ZoomOut, new ZoomOutResolver());
            Resolvers.Add(AnimationTypes.HeartBeat,new HeartBeatResolver());
            Resolvers.Add(AnimationTypes.MoveIn,new MoveInResolver());
            Resolvers.Add(AnimationTypes.HelexIn,new HelixInResolver());
            Resolvers.Add(AnimationTypes.JumpOut, new JumpOutResolver());
            Resolvers.Add(AnimationTypes.FloatOut, new FloatOutResolver());
            Resolvers.Add(AnimationTypes.MoveOut, new MoveOutResolver());
            Resolvers.Add(AnimationTypes.Window,new WindowResolver());
            Resolvers.Add(AnimationTypes.FloatIn, new FloatInResolver());
            Resolvers.Add(AnimationTypes.Swirl, new SwirlResovler());
            Resolvers.Add(AnimationTypes.Wave, new WaveResolver());
            Resolvers.Add(AnimationTypes.WaveOut, new WaveOutResolver());
            Resolvers.Add(AnimationTypes.DisolveIn, new DissovleResolver());
            Resolvers.Add(AnimationTypes.FlyOut, new FlyOutResolver());
            Resolvers.Add(AnimationTypes.DisolveOut, new DissovleOutResolver());
            Resolvers.Add(AnimationTypes.PointIn, new PointInResolver());
            Resolvers.Add(AnimationTypes.RotateIn, new RotateResolver());
            Resolvers.Add(AnimationTypes.HelexOut, new HelixOutResolver());
            Resolvers.Add(AnimationTypes.Fly, new FlyResolver());
            Resolvers.Add(AnimationTypes.LineIn, new LineInResolver());
            Resolvers.Add(AnimationTypes.Line, new LineResolver());
            Resolvers.Add(AnimationTypes.LineOut, new LineOutResolver());
            Resolvers.Add(AnimationTypes.JumpIn, new JumpInResolver());
            Resolvers.Add(AnimationTypes.Blip, new BlipResolver());
            Resolvers.Add(AnimationTypes.Shake, new ShakeResolver());
            Resolvers.Add(AnimationTypes.Flip, new FlipResolver());
            Resolvers.Add(AnimationTypes.Bounce, new BounceResolver());
            Resolvers.Add(AnimationTypes.Scale, new ZoomResolver());
            Resolvers.Add(AnimationTypes.Opacity, new OpacityResolver());
            Resolvers.Add(AnimationTypes.Curve, new CurveResolver());
        }

        /// <summary>
        /// The setter is private, but the dictionary itself is mutable, so code holding this
        /// service can add, replace or remove resolvers after construction.
        /// </summary>
        public Dictionary<AnimationTypes, IResolver> Resolvers { get; private set; }

        /// <summary>
        /// Ignores serviceType and returns the Type object for this class, not an instance of it.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return typeof(AnimationResolverService);
        }

        /// <summary>
        /// TryGetValue leaves resolver null when the type is not registered, which leads to the
        /// null return below. A null animationConfig throws when its Type is read. The mode flag
        /// reaches each resolver as its third parameter, named holdend. In CeaseOut, Curve and
        /// DissovleOut, false makes the storyboard hold its end values, and true lets them snap
        /// back.
        /// </summary>
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool mode)
        {
            IResolver resolver = null;
            Resolvers.TryGetValue(animationConfig.Type, out resolver);
            if (resolver != null)
            {
                return resolver.Resolve(animationConfig, ele, mode);
            }
            return null;
        }
    }
}

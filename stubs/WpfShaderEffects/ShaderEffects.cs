// Stand-in for the WpfShaderEffects library (not served): the five effects the animation
// resolvers of Cynebex.Resource use, with the properties they animate. The real effects run
// compiled HLSL pixel shaders, which need the Windows shader compiler; here each effect carries a
// hand-assembled ps_2_0 pass-through shader (the input is drawn unchanged), so the storyboards run
// and the element stays visible.
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace WpfShaderEffects
{
    /// <summary>Base of the stand-in effects: the Input sampler and the pass-through shader.</summary>
    public abstract class PassThroughShaderEffect : ShaderEffect
    {
        // ps_2_0: dcl t0.xy; dcl_2d s0; texld r0, t0, s0; mov oC0, r0; end
        private static readonly uint[] PassThrough =
        {
            0xFFFF0200,
            0x0200001F, 0x80000000, 0xB0030000,
            0x0200001F, 0x90000000, 0xA00F0800,
            0x03000042, 0x800F0000, 0xB0E40000, 0xA0E40800,
            0x02000001, 0x800F0800, 0x80E40000,
            0x0000FFFF
        };

        private static PixelShader _shader;

        public static readonly DependencyProperty InputProperty =
            RegisterPixelShaderSamplerProperty("Input", typeof(PassThroughShaderEffect), 0);

        protected PassThroughShaderEffect()
        {
            PixelShader = GetShader();
            UpdateShaderValue(InputProperty);
        }

        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        private static PixelShader GetShader()
        {
            if (_shader == null)
            {
                var bytes = new byte[PassThrough.Length * 4];
                Buffer.BlockCopy(PassThrough, 0, bytes, 0, bytes.Length);
                var shader = new PixelShader();
                shader.SetStreamSource(new MemoryStream(bytes));
                shader.Freeze();
                _shader = shader;
            }
            return _shader;
        }
    }

    /// <summary>Transition whose Progress (0..1) reveals the element.</summary>
    public abstract class TransitionShaderEffect : PassThroughShaderEffect
    {
        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register(
            "Progress", typeof(double), typeof(TransitionShaderEffect),
            new UIPropertyMetadata(0d, PixelShaderConstantCallback(0)));

        protected TransitionShaderEffect()
        {
            UpdateShaderValue(ProgressProperty);
        }

        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }
    }

    public class PixelateInTransitionShaderEffect : TransitionShaderEffect
    {
    }

    public class RadialBlurTransitionShaderEffect : TransitionShaderEffect
    {
    }

    public class CircleStretchTransitionShaderEffect : TransitionShaderEffect
    {
    }

    /// <summary>Pixelates the element into PixelCount blocks across and down.</summary>
    public class PixelateShaderEffect : PassThroughShaderEffect
    {
        public static readonly DependencyProperty PixelCountProperty = DependencyProperty.Register(
            "PixelCount", typeof(Point), typeof(PixelateShaderEffect),
            new UIPropertyMetadata(new Point(100, 100), PixelShaderConstantCallback(0)));

        public PixelateShaderEffect()
        {
            UpdateShaderValue(PixelCountProperty);
        }

        public Point PixelCount
        {
            get { return (Point)GetValue(PixelCountProperty); }
            set { SetValue(PixelCountProperty, value); }
        }
    }

    /// <summary>Swirls the element around Center by SpiralStrength.</summary>
    public class SwirlShaderEffect : PassThroughShaderEffect
    {
        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register(
            "Center", typeof(Point), typeof(SwirlShaderEffect),
            new UIPropertyMetadata(new Point(0.5, 0.5), PixelShaderConstantCallback(0)));

        public static readonly DependencyProperty SpiralStrengthProperty = DependencyProperty.Register(
            "SpiralStrength", typeof(double), typeof(SwirlShaderEffect),
            new UIPropertyMetadata(10d, PixelShaderConstantCallback(1)));

        public static readonly DependencyProperty AngleFrequencyProperty = DependencyProperty.Register(
            "AngleFrequency", typeof(Point), typeof(SwirlShaderEffect),
            new UIPropertyMetadata(new Point(1, 1), PixelShaderConstantCallback(2)));

        public SwirlShaderEffect()
        {
            UpdateShaderValue(CenterProperty);
            UpdateShaderValue(SpiralStrengthProperty);
            UpdateShaderValue(AngleFrequencyProperty);
        }

        public Point Center
        {
            get { return (Point)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        public double SpiralStrength
        {
            get { return (double)GetValue(SpiralStrengthProperty); }
            set { SetValue(SpiralStrengthProperty, value); }
        }

        public Point AngleFrequency
        {
            get { return (Point)GetValue(AngleFrequencyProperty); }
            set { SetValue(AngleFrequencyProperty, value); }
        }
    }
}

/*
 * Lays out children left to right in rows and wraps to a new row when the next child would pass
 * the available width, then animates each child into its slot. MeasureOverride runs the wrap walk
 * to find the content extent. ArrangeOverride repeats the same walk, but places every child at the
 * origin and moves it with an animated TranslateTransform. A child that has no TranslateTransform
 * yet starts centred on start_point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SoltaRia.Controls
{
    public class AnimatedWrapPanel : Panel
    {
        public Point start_point;

        #region Members

        private readonly TimeSpan _AnimationLength = TimeSpan.FromMilliseconds(400);

        #endregion

        #region Protected Methods
        protected override Size MeasureOverride(Size availableSize)
        {
            // Children are measured with unlimited space so each one reports its natural size,
            // which the wrap check relies on.
            var NewSize = new Size(Double.PositiveInfinity, Double.PositiveInfinity);

            double Left = 0, Top = 0, RowHeight = 0;

            foreach (UIElement crt in Children)
            {
                crt.Measure(NewSize);

                // For example, with width 100, Left 70 and a child 40 wide, 110 > 100, so the
                // child starts a new row at Left 0, below the tallest child of the previous row.
                if (Left + crt.DesiredSize.Width > availableSize.Width)
                {
                    Top += RowHeight;
                    Left = 0;
                    RowHeight = 0;
                }

                Left += crt.DesiredSize.Width;

                if (crt.DesiredSize.Height > RowHeight)
                    RowHeight = crt.DesiredSize.Height;
            }

            // The loop never adds the height of the last row, so it is added here.
            Top += RowHeight;

            // An infinite dimension reports the content extent, while a finite one claims the
            // whole offered size.
            return new Size
            {
                Width = Double.IsPositiveInfinity(availableSize.Width) ? Left : availableSize.Width,
                Height = Double.IsPositiveInfinity(availableSize.Height) ? Top : availableSize.Height
            };
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (Children == null || Children.Count == 0)
                return finalSize;

            TranslateTransform tt = null;
            double Left = 0, Top = 0, RowHeight = 0;

            foreach (UIElement crt in Children)
            {
                tt = crt.RenderTransform as TranslateTransform;
                
                if (tt == null)
                {
                    crt.RenderTransformOrigin = new Point(0, 0);
                    // Centres the child on start_point: a 40×20 child with start_point (100,50)
                    // starts at (80,40).
                    tt = new TranslateTransform(start_point.X - crt.DesiredSize.Width/2, start_point.Y - crt.DesiredSize.Height/2);
                    crt.RenderTransform = tt;
                }

                if (Left + crt.DesiredSize.Width > finalSize.Width)
                {
                    Top += RowHeight;
                    Left = 0;
                    RowHeight = 0;
                }

                // Each child is arranged at (0,0), and its visible position comes only from the
                // transform.
                crt.Arrange(new Rect(0, 0, crt.DesiredSize.Width, crt.DesiredSize.Height));

                var leftAnim = new DoubleAnimationUsingKeyFrames();
                leftAnim.Duration = _AnimationLength;

                leftAnim.KeyFrames.Add(
                new SplineDoubleKeyFrame(
                    Left,
                    KeyTime.FromTimeSpan(_AnimationLength),
                    new KeySpline(0, 0.694, 0.127, 1)));

                var topAnim = new DoubleAnimationUsingKeyFrames();
                topAnim.Duration = _AnimationLength;

                topAnim.KeyFrames.Add(
                new SplineDoubleKeyFrame(
                    Top,
                    KeyTime.FromTimeSpan(_AnimationLength),
                    new KeySpline(0.517, 1, 0.687, 1)));

                // Compose continues from the current animated value, so a new layout pass during
                // an animation glides on toward the new target.
                tt.BeginAnimation(TranslateTransform.XProperty,
                    leftAnim, HandoffBehavior.Compose);

                tt.BeginAnimation(TranslateTransform.YProperty,
                    topAnim, HandoffBehavior.Compose);

                Left += crt.DesiredSize.Width;

                if (crt.DesiredSize.Height > RowHeight)
                    RowHeight = crt.DesiredSize.Height;
            }

            return finalSize;
        }
        #endregion
    }
}

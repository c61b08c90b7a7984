/*
 * A freehand pen tool that turns mouse input into strokes and draws them with Direct2D.
 * BeginStroke starts a new point list, ExtendStroke adds points only while a mouse button is held,
 * and EndStroke commits the list as a Stroke with the current pen width and colour. Each view
 * point is mapped back to image coordinates as it is recorded. The draw methods map those points
 * forward again. DrawStrokesD2D and DrawWithPreview also show the stroke in progress, and
 * DrawStrokesToTarget shows committed strokes only. The undo position, held buttons, colours and
 * cursor handle come from the CanvasRenderer base, and CreateCursor draws a crosshair sized to the
 * pen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A freehand pen tool. Finished strokes are kept in image coordinates. undoPosition is the undo position:
/// only the first undoPosition strokes are drawn, and the ones after it can be redone until a new stroke is
/// committed.
/// </summary>
sealed class FreehandTool : CanvasRenderer
{
    /// <summary>
    /// Width is in image units and is multiplied by the draw scale when rendered. Points is the
    /// list that was current when the stroke was committed.
    /// </summary>
    private struct Stroke
    {
        internal List<PointF> Points;
        internal float Width;
        internal Color Color;
        internal float Scale;

        internal Stroke(List<PointF> points, float width, Color color, float scale)
        {
            this.Points = points;
            this.Width = width;
            this.Color = color;
            this.Scale = scale;
        }
    }

    /// <summary>
    /// Stays null until the first BeginStroke, and each new stroke replaces it with a fresh list.
    /// </summary>
    private List<PointF> currentPoints;
    private readonly List<Stroke> strokes;
    public bool IsEnabled;

    public FreehandTool()
    {
        IsEnabled = true;
        strokes = new List<Stroke>();
        ResetStrokes();
    }

    /// <summary>
    /// True while undone strokes remain after the undo position. For example, 5 strokes with
    /// undoPosition = 3 give true, and undoPosition = 5 gives false.
    /// </summary>
    public override bool HasMoreStrokes
    {
        get { return undoPosition < strokes.Count; }
    }

    /// <summary>
    /// Clearing the list without zeroing undoPosition would leave the undo position pointing past the end.
    /// </summary>
    public override void ResetStrokes()
    {
        base.ResetStrokes();

        strokes.Clear();
        undoPosition = 0;
    }

    /// <summary>
    /// Zeroing cursorIcon after destroying it means a later Release or CreateCursor will not
    /// destroy the same handle a second time.
    /// </summary>
    public override void Release()
    {
        base.Release();

        strokes.Clear();
        undoPosition = 0;

        if (cursorIcon != IntPtr.Zero)
        {
            CanvasRenderer.DestroyCursorIcon(cursorIcon);
            cursorIcon = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The history is emptied before the base deactivation runs, so the tool comes back with no
    /// strokes.
    /// </summary>
    public override void Deactivate()
    {
        strokes.Clear();
        undoPosition = 0;
        base.Deactivate();
    }

    public override void StepBack()
    {
        base.StepBack();
    }

    public override void StepForward()
    {
        // Clamps the undo position to the stroke count before the base step runs, so it never
        // points past the list.
        if (undoPosition > strokes.Count)
            undoPosition = strokes.Count;
        base.StepForward();
    }

    /// <summary>
    /// Cancelling drops the whole stroke history, not only the stroke in progress.
    /// </summary>
    public override void Cancel()
    {
        strokes.Clear();
        undoPosition = 0;
        base.Cancel();
    }

    /// <summary>
    /// Draws the first undoPosition committed strokes, then the stroke in progress while a mouse button is
    /// held. Each point maps from image to view as (p - source) * scale + destination. For example,
    /// with source.X = 100, scale = 2, destination.X = 10, an image x of 150 lands at 110.
    /// </summary>
    public override void DrawStrokesD2D(D2Phap.D2DGraphics graphics, RectangleF source, RectangleF destination, float scale)
    {
        // Round caps give each stroke rounded ends. The style is created on every call and
        // released by the using block.
        DirectN.D2D1_STROKE_STYLE_PROPERTIES properties = new DirectN.D2D1_STROKE_STYLE_PROPERTIES()
        {
            startCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            endCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            dashCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            lineJoin = DirectN.D2D1_LINE_JOIN.D2D1_LINE_JOIN_MITER,
            miterLimit = 1.0f,
            dashStyle = DirectN.D2D1_DASH_STYLE.D2D1_DASH_STYLE_SOLID,
            dashOffset = 10.0f
        };

        using (DirectN.IComObject<DirectN.ID2D1StrokeStyle> strokeStyle = graphics.D2DFactory.CreateStrokeStyle(properties))
        {
            // Counts down the strokes still to draw. A value of 0 means nothing committed is
            // visible.
            int remaining = undoPosition;
            if (remaining > 0)
            {
                foreach (Stroke stroke in strokes)
                {
                    int count = stroke.Points.Count;
                    if (count > 0)
                    {
                        PointF first = stroke.Points[0];

                        float x = (first.X - source.X) * scale + destination.X;
                        float y = (first.Y - source.Y) * scale + destination.Y;

                        float width = stroke.Width * scale;
                        Color color = stroke.Color;

                        // A single-point stroke becomes a filled circle of diameter width centred
                        // on the point. For example, width 6 at x = 110 gives a circle spanning
                        // 107 to 113.
                        if (count == 1)
                        {
                            graphics.DrawEllipse(x - width / 2, y - width / 2, width, width,
                                color, color, 1.0f);
                        }
                        else
                        {
                            using (DirectN.IComObject<DirectN.ID2D1PathGeometry> geometry = graphics.D2DFactory.CreatePathGeometry())
                            {
                                DirectN.ID2D1GeometrySink sink;
                                // The path starts at the first point, joins the remaining points
                                // with lines and ends open, so it is never closed back to the
                                // start.
                                geometry.Object.Open(out sink).ThrowOnError();

                                /* BeginFigure */
                                sink.BeginFigure(new DirectN.D2D_POINT_2F(x, y), DirectN.D2D1_FIGURE_BEGIN.D2D1_FIGURE_BEGIN_FILLED);

                                /* AddLines */
                                List<DirectN.D2D_POINT_2F> points = new List<DirectN.D2D_POINT_2F>();
                                for (int i = 1; i < count; i++)
                                {
                                    PointF point = stroke.Points[i];

                                    x = (point.X - source.X) * scale + destination.X;
                                    y = (point.Y - source.Y) * scale + destination.Y;

                                    points.Add(new DirectN.D2D_POINT_2F(x, y));
                                }

                                sink.AddLines(points.ToArray());

                                /* EndFigure */
                                sink.EndFigure(DirectN.D2D1_FIGURE_END.D2D1_FIGURE_END_OPEN);

                                /* Close */
                                sink.Close();
                                // The sink is released only after Close, once the geometry holds
                                // the finished figure.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(sink);

                                DrawGeometry(graphics.DeviceContext, geometry, color, null, width, strokeStyle);
                            }
                        }
                    }

                    // Empty strokes still use up one of the undoPosition slots.
                    remaining--;
                    if (remaining <= 0)
                        break;
                }
            }

            // The in-progress stroke is shown only while a button is held. It uses the current pen
            // width GetPenWidth() and colour strokeColor, not stored values.
            if (heldButtons != MouseButtons.None)
            {
                // Mirrors the committed-stroke drawing, but reads the live currentPoints list.
                int count = currentPoints.Count;
                if (count > 0)
                {
                    PointF first = currentPoints[0];

                    float x = (first.X - source.X) * scale + destination.X;
                    float y = (first.Y - source.Y) * scale + destination.Y;

                    float width = GetPenWidth() * scale;
                    Color color = strokeColor;

                    if (currentPoints.Count == 1)
                    {
                        graphics.DrawEllipse(x - width / 2, y - width / 2, width, width,
                            color, color, 1.0f);
                    }
                    else
                    {
                        using (DirectN.IComObject<DirectN.ID2D1PathGeometry> geometry = graphics.D2DFactory.CreatePathGeometry())
                        {
                            DirectN.ID2D1GeometrySink sink;
                            geometry.Object.Open(out sink).ThrowOnError();

                            /* BeginFigure */
                            sink.BeginFigure(new DirectN.D2D_POINT_2F(x, y), DirectN.D2D1_FIGURE_BEGIN.D2D1_FIGURE_BEGIN_FILLED);

                            /* AddLines */
                            List<DirectN.D2D_POINT_2F> points = new List<DirectN.D2D_POINT_2F>();
                            for (int i = 1; i < currentPoints.Count; i++)
                            {
                                PointF point = currentPoints[i];

                                x = (point.X - source.X) * scale + destination.X;
                                y = (point.Y - source.Y) * scale + destination.Y;

                                points.Add(new DirectN.D2D_POINT_2F(x, y));
                            }

                            sink.AddLines(points.ToArray());

                            /* EndFigure */
                            sink.EndFigure(DirectN.D2D1_FIGURE_END.D2D1_FIGURE_END_OPEN);

                            /* Close */
                            sink.Close();
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(sink);

                            DrawGeometry(graphics.DeviceContext, geometry, color, null, width, strokeStyle);

                        }
                    }
                }
            }
        }
    }

    public override void DrawWithPreview(DirectN.IComObject<DirectN.ID2D1RenderTarget> renderTarget, DirectN.IComObject<DirectN.ID2D1Factory1> factory, RectangleF source, RectangleF destination, float scale)
    {
        // Returns early only when no committed stroke is visible and no button is held. When a
        // button is held, the in-progress stroke is still drawn even with nothing committed.
        int remaining = undoPosition;
        if (remaining <= 0)
        {
            if (heldButtons == MouseButtons.None)
                return;
        }

        DirectN.D2D1_STROKE_STYLE_PROPERTIES properties = new DirectN.D2D1_STROKE_STYLE_PROPERTIES()
        {
            startCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            endCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            dashCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            lineJoin = DirectN.D2D1_LINE_JOIN.D2D1_LINE_JOIN_MITER,
            miterLimit = 1.0f,
            dashStyle = DirectN.D2D1_DASH_STYLE.D2D1_DASH_STYLE_SOLID,
            dashOffset = 10.0f
        };

        // The same round-cap style as DrawStrokesD2D, but it is built from the factory passed in
        // instead of a D2DGraphics wrapper.
        using (DirectN.IComObject<DirectN.ID2D1StrokeStyle> strokeStyle = factory.CreateStrokeStyle(properties))
        {
            if (remaining > 0)
            {
                // Draws to the render target passed in, with the same countdown that hides strokes
                // past the undo position.
                foreach (Stroke stroke in strokes)
                {
                    int count = stroke.Points.Count;
                    if (count > 0)
                    {
                        PointF first = stroke.Points[0];

                        float x = (first.X - source.X) * scale + destination.X;
                        float y = (first.Y - source.Y) * scale + destination.Y;

                        float width = stroke.Width * scale;
                        Color color = stroke.Color;

                        if (count == 1)
                        {
                            DrawEllipse(renderTarget, x - width / 2, y - width / 2, width, width,
                                color, color, 1.0f);
                        }
                        else
                        {
                            using (DirectN.IComObject<DirectN.ID2D1PathGeometry> geometry = factory.CreatePathGeometry())
                            {
                                DirectN.ID2D1GeometrySink sink;
                                geometry.Object.Open(out sink).ThrowOnError();

                                /* BeginFigure */
                                sink.BeginFigure(new DirectN.D2D_POINT_2F(x, y), DirectN.D2D1_FIGURE_BEGIN.D2D1_FIGURE_BEGIN_FILLED);

                                /* AddLines */
                                List<DirectN.D2D_POINT_2F> points = new List<DirectN.D2D_POINT_2F>();
                                for (int i = 1; i < count; i++)
                                {
                                    PointF point = stroke.Points[i];

                                    x = (point.X - source.X) * scale + destination.X;
                                    y = (point.Y - source.Y) * scale + destination.Y;

                                    points.Add(new DirectN.D2D_POINT_2F(x, y));
                                }

                                sink.AddLines(points.ToArray());

                                /* EndFigure */
                                sink.EndFigure(DirectN.D2D1_FIGURE_END.D2D1_FIGURE_END_OPEN);

                                /* Close */
                                sink.Close();
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(sink);

                                DrawGeometry(renderTarget, geometry, color, null, width, strokeStyle);
                            }
                        }
                    }

                    remaining--;
                    if (remaining <= 0)
                        break;
                }
            }

            // The preview of the stroke in progress is what sets this method apart from
            // DrawStrokesToTarget.
            if (heldButtons != MouseButtons.None)
            {
                int count = currentPoints.Count;
                if (count > 0)
                {
                    PointF first = currentPoints[0];

                    float x = (first.X - source.X) * scale + destination.X;
                    float y = (first.Y - source.Y) * scale + destination.Y;

                    float width = GetPenWidth() * scale;
                    Color color = strokeColor;

                    if (currentPoints.Count == 1)
                    {
                        DrawEllipse(renderTarget, x - width / 2, y - width / 2, width, width,
                            color, color, 1.0f);
                    }
                    else
                    {
                        using (DirectN.IComObject<DirectN.ID2D1PathGeometry> geometry = factory.CreatePathGeometry())
                        {
                            DirectN.ID2D1GeometrySink sink;
                            geometry.Object.Open(out sink).ThrowOnError();

                            /* BeginFigure */
                            sink.BeginFigure(new DirectN.D2D_POINT_2F(x, y), DirectN.D2D1_FIGURE_BEGIN.D2D1_FIGURE_BEGIN_FILLED);

                            /* AddLines */
                            List<DirectN.D2D_POINT_2F> points = new List<DirectN.D2D_POINT_2F>();
                            for (int i = 1; i < currentPoints.Count; i++)
                            {
                                PointF point = currentPoints[i];

                                x = (point.X - source.X) * scale + destination.X;
                                y = (point.Y - source.Y) * scale + destination.Y;

                                points.Add(new DirectN.D2D_POINT_2F(x, y));
                            }

                            sink.AddLines(points.ToArray());

                            /* EndFigure */
                            sink.EndFigure(DirectN.D2D1_FIGURE_END.D2D1_FIGURE_END_OPEN);

                            /* Close */
                            sink.Close();
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(sink);

                            DrawGeometry(renderTarget, geometry, color, null, width, strokeStyle);

                        }
                    }
                }
            }
        }
    }

    public override void DrawStrokesToTarget(DirectN.IComObject<DirectN.ID2D1RenderTarget> renderTarget, DirectN.IComObject<DirectN.ID2D1Factory1> factory, RectangleF source, RectangleF destination, float scale)
    {
        // Only committed strokes are drawn here, so an empty or fully undone history produces no
        // output at all.
        int remaining = undoPosition;
        if (remaining <= 0)
            return;

        DirectN.D2D1_STROKE_STYLE_PROPERTIES properties = new DirectN.D2D1_STROKE_STYLE_PROPERTIES()
        {
            startCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            endCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            dashCap = DirectN.D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
            lineJoin = DirectN.D2D1_LINE_JOIN.D2D1_LINE_JOIN_MITER,
            miterLimit = 1.0f,
            dashStyle = DirectN.D2D1_DASH_STYLE.D2D1_DASH_STYLE_SOLID,
            dashOffset = 10.0f
        };

        using (DirectN.IComObject<DirectN.ID2D1StrokeStyle> strokeStyle = factory.CreateStrokeStyle(properties))
        {
            // The loop has no check of its own. It depends on the countdown at its end to stop at
            // the undo position.
            foreach (Stroke stroke in strokes)
            {
                int count = stroke.Points.Count;
                if (count > 0)
                {
                    PointF first = stroke.Points[0];

                    float x = (first.X - source.X) * scale + destination.X;
                    float y = (first.Y - source.Y) * scale + destination.Y;

                    float width = stroke.Width * scale;
                    Color color = stroke.Color;

                    if (count == 1)
                    {
                        DrawEllipse(renderTarget, x - width / 2, y - width / 2, width, width,
                            color, color, 1.0f);
                    }
                    else
                    {
                        using (DirectN.IComObject<DirectN.ID2D1PathGeometry> geometry = factory.CreatePathGeometry())
                        {
                            DirectN.ID2D1GeometrySink sink;
                            geometry.Object.Open(out sink).ThrowOnError();

                            /* BeginFigure */
                            sink.BeginFigure(new DirectN.D2D_POINT_2F(x, y), DirectN.D2D1_FIGURE_BEGIN.D2D1_FIGURE_BEGIN_FILLED);

                            /* AddLines */
                            List<DirectN.D2D_POINT_2F> points = new List<DirectN.D2D_POINT_2F>();
                            for (int i = 1; i < count; i++)
                            {
                                PointF point = stroke.Points[i];

                                x = (point.X - source.X) * scale + destination.X;
                                y = (point.Y - source.Y) * scale + destination.Y;

                                points.Add(new DirectN.D2D_POINT_2F(x, y));
                            }

                            sink.AddLines(points.ToArray());

                            /* EndFigure */
                            sink.EndFigure(DirectN.D2D1_FIGURE_END.D2D1_FIGURE_END_OPEN);

                            /* Close */
                            sink.Close();
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(sink);

                            DrawGeometry(renderTarget, geometry, color, null, width, strokeStyle);
                        }
                    }

                }

                // Returns once undoPosition strokes are drawn, so undone strokes stay hidden.
                remaining--;
                if (remaining <= 0)
                    return;
            }
        }
    }

    public override void BeginStroke(RectangleF source, RectangleF destination, float scale, PointF location, Keys modifiers, MouseButtons buttons)
    {
        base.BeginStroke(source, destination, scale, location, modifiers, buttons);

        // A new list for each stroke keeps the point list of an already committed Stroke from
        // being changed.
        currentPoints = new List<PointF>();

        // The inverse of the draw mapping: image = (view - destination) / scale + source. For
        // example, view x 110 with destination.X = 10, scale = 2 and source.X = 100 gives image x
        // 150.
        float x = (location.X - destination.X) / scale + source.X;
        float y = (location.Y - destination.Y) / scale + source.Y;
        PointF point = new PointF(x, y);
        currentPoints.Add(point);

        RaiseChanged();
    }

    public override void EndStroke(PointF location, Keys modifiers, MouseButtons buttons, float scale)
    {
        // The held-button check is read before base.EndStroke runs. When no button was held,
        // nothing is committed.
        if (heldButtons != MouseButtons.None)
        {
            base.EndStroke(location, modifiers, buttons, scale);

            Stroke stroke = new Stroke(currentPoints, GetPenWidth(), strokeColor, scale);

            // Appends when at the end of history. Otherwise it places the stroke at the undo
            // position and drops everything after it. For example, with 5 strokes and undoPosition = 2, the
            // new stroke goes to index 2, indices 3 and 4 are removed, 3 strokes remain, and undoPosition
            // becomes 3.
            if (strokes.Count == 0)
                strokes.Add(stroke);
            else if (undoPosition > (strokes.Count - 1))
                strokes.Add(stroke);
            else
            {
                strokes.Insert(undoPosition, stroke);
                // Removes everything after the inserted stroke. For example, with 5 strokes and
                // undoPosition = 4, the stroke is inserted at 4, giving 6, then RemoveRange(5, 1)
                // drops the old last stroke.
                strokes.RemoveRange(undoPosition + 1, strokes.Count - undoPosition - 1);
            }

            // Advancing the undo position makes the new stroke the last visible one.
            undoPosition++;
            RaiseChanged();
        }
        else
            base.EndStroke(location, modifiers, buttons, scale);
    }

    public override void ExtendStroke(RectangleF source, RectangleF destination, float scale, PointF location, Keys modifiers, MouseButtons buttons)
    {
        base.ExtendStroke(source, destination, scale, location, modifiers, buttons);

        // Points are recorded only while a button is held, using the same view-to-image mapping as
        // BeginStroke.
        if (heldButtons != MouseButtons.None)
        {
            float x = (location.X - destination.X) / scale + source.X;
            float y = (location.Y - destination.Y) / scale + source.Y;
            PointF point = new PointF(x, y);
            currentPoints.Add(point);

            RaiseChanged();
        }
    }

    public override Cursor CreateCursor(double scale)
    {
        // The previous icon is destroyed before a new one is made, so only one handle is held at a
        // time.
        if (cursorIcon != IntPtr.Zero)
        {
            CanvasRenderer.DestroyCursorIcon(cursorIcon);
            cursorIcon = IntPtr.Zero;
        }

        // A cursor from the base class takes precedence. The crosshair is built only when the base
        // returns null.
        Cursor cursor = base.CreateCursor(scale);
        if (cursor != null)
            return cursor;

        // The pen width is scaled and rounded, with a floor of 8 pixels. For example, GetPenWidth() = 5 at
        // scale 3 gives 15.5 + 0.5, which truncates to 16.
        int size = (int)(GetPenWidth() * (float)scale + 0.5);
        if (size < 8)
            size = 8;

        using Bitmap bitmap = new Bitmap(size + 2, size + 2);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // The crosshair arm length scales with zoom and has a floor of 8. For example, scale
            // 1.5 gives 12.5, which truncates to 12.
            int crossSize = (int)(8d * scale + 0.5);
            if (crossSize < 8)
                crossSize = 8;
            float penWidth = 2 * DpiScaler.ScaleY();

            using (Pen pen = new Pen(cursorColor, penWidth))
            {
                g.Clear(Color.Transparent);

                // The translucent pen-size disc, drawn at alpha 120 in the stroke colour, appears
                // only when size exceeds 18 pixels.
                if (size > 18)
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(120, strokeColor.R, strokeColor.G, strokeColor.B)))
                        g.FillEllipse(brush, 0, 0, size, size);
                }

                Point center = new Point(size / 2, size / 2);
                // The arms are offset by 1 pixel from the centre. Any part of an arm that reaches
                // past the bitmap edge is clipped by the bitmap.
                Point top = new Point(center.X + 1, center.Y - crossSize);
                Point bottom = new Point(center.X + 1, center.Y + crossSize);
                Point left = new Point(center.X - crossSize, center.Y + 1);
                Point right = new Point(center.X + crossSize, center.Y + 1);

                g.DrawLine(pen, top, bottom);
                g.DrawLine(pen, left, right);

                // The handle is kept in cursorIcon so Release or the next CreateCursor can destroy it. The
                // Cursor does not own it.
                cursorIcon = bitmap.GetHicon();
                return new Cursor(cursorIcon);
            }
        }
    }

    public override void ClearCursor()
    {
        // Resets the cursor through the base class; the icon handle is left for Release or the
        // next CreateCursor to destroy.
        base.SetCursor(null);
    }
}

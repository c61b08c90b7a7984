/*
 * Applies Direct2D image effects to a source bitmap and returns each result as a new ID2D1Bitmap1,
 * taken from the last effect's output by GetD2D1Bitmap1. Every public method returns null when the
 * bitmap is null, and several also return null when the EffectType is None. Otherwise a method
 * creates effects on the given device context, feeds each effect's output into the next effect's
 * input, sets their properties, and disposes the effects when it returns. ApplyToneChain reads all
 * its settings from the ImageLoader singleton rather than from arguments. ApplyCropAndFill is the
 * only method that draws on the device context directly, and it switches the context's target only
 * for that draw.
 */
using System;
using DirectN;
using ImageGlass.Base;

/// <summary>
/// Direct 2D effects helper
/// </summary>
internal sealed class ImageEffects
{
    /// <summary>
    /// Effect selectors are single-bit values, so callers can combine them with |. The apply
    /// methods test one flag at a time with a bitwise AND, except ApplyGrayscale, which compares
    /// the whole value for equality.
    /// </summary>
    [Flags]
    internal enum EffectType
    {
        None = 0,
        FlipHorizontal = 1 << 1,
        FlipVertical = 1 << 2,
        Rotate90 = 1 << 3,
        Rotate90CCW = 1 << 4,
        Crop = 1 << 5,
        HighlightsAndShadows = 1 << 6,
        Invert = 1 << 7,
        GrayscaleBT601 = 1 << 8,
        GrayscaleBT709 = 1 << 9,
        GrayscaleBT2100 = 1 << 10,
        Brightness = 1 << 11,
        Contrast = 1 << 12,
        Saturation = 1 << 13,
        Sharpen = 1 << 14,
        GaussianBlur = 1 << 15,
        DirectionalBlur = 1 << 16,
        EdgeDetect = 1 << 17,
        Gamma = 1 << 18,
        Temperature = 1 << 19,
        TINT = 1 << 20,
        Hue = 1 << 21,
        CropAndFill = 1 << 22,
    }
    
    #region Bitmap related Effects
    /// <summary>
    /// Mirrors or quarter-turns the bitmap with one affine transform effect. The matrix includes a
    /// translation that shifts the result back into positive coordinates, so the output keeps its
    /// origin at (0,0).
    /// </summary>
    public static IComObject<ID2D1Bitmap1>? ApplyOrientation(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap, EffectType effectType)
    {
        if (bitmap is null || effectType == EffectType.None)
            return null;

        var inputSize = bitmap.GetSize();

        // One transform effect serves every flag. Each branch below replaces its whole matrix
        // property, so when several flags are set only the last matching branch counts. For
        // example, FlipHorizontal|Rotate90 yields only the rotation.
        using var transformEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D12DAffineTransform);

        transformEffect.SetInput(bitmap, 0, false);

        // Scaling x by -1 maps [0,width] to [-width,0], and the translation by the width maps it
        // back. For width 100, x=0 goes to 100 and x=100 goes to 0.
        if ((effectType & EffectType.FlipHorizontal) == EffectType.FlipHorizontal)
        {
            var matrix = new D2D_MATRIX_3X2_F(-1, 0, 0, 1, 0, 0);
            transformEffect.SetValue((int)D2D1_AFFINETRANSFORM_PROP.D2D1_AFFINETRANSFORM_PROP_TRANSFORM_MATRIX, matrix * D2D_MATRIX_3X2_F.Translation(inputSize.width, 0));
        }

        // This is the vertical counterpart: y is negated, then shifted down by the height.
        if ((effectType & EffectType.FlipVertical) == EffectType.FlipVertical)
        {
            var matrix = new D2D_MATRIX_3X2_F(1, 0, 0, -1, 0, 0);
            transformEffect.SetValue((int)D2D1_AFFINETRANSFORM_PROP.D2D1_AFFINETRANSFORM_PROP_TRANSFORM_MATRIX, matrix * D2D_MATRIX_3X2_F.Translation(0, inputSize.height));
        }


        if ((effectType & EffectType.Rotate90) == EffectType.Rotate90)
        {
            Rotation(transformEffect, 90f, inputSize.width, inputSize.height);
        }

        // A -90 degree angle falls into Rotation's 270/-90 branch, which shifts by the input width
        // along y.
        if ((effectType & EffectType.Rotate90CCW) == EffectType.Rotate90CCW)
        {
            Rotation(transformEffect, -90f, inputSize.width, inputSize.height);
        }

        return transformEffect.GetD2D1Bitmap1(deviceContext);
    }

    /// <summary>
    /// Writes into the given effect an origin-centred rotation followed by the translation that
    /// brings the rotated image back into positive coordinates. Only multiples of 90 degrees get a
    /// translation.
    /// </summary>
    private static void Rotation(IComObject<ID2D1Effect> effect, float rotateDegrees, float inputWidth, float inputHeight)
    {
        // 0 and 360 return without touching the effect, so any matrix already set on it stays in
        // place.
        if (rotateDegrees == 0 || rotateDegrees == 360)
        {
            return;
        }

        var rotation = D2D_MATRIX_3X2_F.Rotation(rotateDegrees, 0, 0);
        var result = D2D_MATRIX_3X2_F.Identity();

        // For a 90 degree turn, the point (x,y) goes to (-y,x). With height 50, the y range [0,50]
        // becomes x in [-50,0], and the translation by the height moves it to [0,50]. The corner
        // (0,50) therefore lands on (0,0).
        if (rotateDegrees == 90 || rotateDegrees == -270)
        {
            result = rotation * D2D_MATRIX_3X2_F.Translation(inputHeight, 0);
        }
        else if (rotateDegrees == 180 || rotateDegrees == -180)
        {
            result = rotation * D2D_MATRIX_3X2_F.Translation(inputWidth, inputHeight);
        }
        else if (rotateDegrees == 270 || rotateDegrees == -90)
        {
            // For -90 degrees, the point (x,y) goes to (y,-x). The x range [0,width] becomes y in
            // [-width,0], so the shift along y uses the input width, not the height.
            result = rotation * D2D_MATRIX_3X2_F.Translation(0, inputWidth);
        }

        // Angles not matched above leave the result as the identity matrix, which still overwrites
        // any earlier matrix on the effect.
        effect.SetValue((int)D2D1_AFFINETRANSFORM_PROP.D2D1_AFFINETRANSFORM_PROP_TRANSFORM_MATRIX, result);
    }

    /// <summary>
    /// Runs a fixed chain of effects in this order: highlights/shadows, brightness, contrast,
    /// gamma, hue, saturation, temperature/tint, exposure, straighten. Every setting is read from
    /// ImageLoader.GetInstance() at call time. The bitmap comes from the last effect, so reordering
    /// the SetInput links changes the order in which the adjustments combine.
    /// </summary>
    public static IComObject<ID2D1Bitmap1>? ApplyToneChain(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap)
    {
        // The brightness effect is declared before the try block so the finally block can dispose
        // it. The other effects rely on using declarations instead.
        IComObject<ID2D1Effect>? brightnessEffect = null;

        if (bitmap is null)
            return null;

        using var highlightsEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1HighlightsShadows);

        highlightsEffect.SetInput(bitmap, 0, false);
        highlightsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_HIGHLIGHTS, ImageLoader.GetInstance().GetHighlights());
        highlightsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_SHADOWS, ImageLoader.GetInstance().GetShadows());
        highlightsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_CLARITY, ImageLoader.GetInstance().GetClarity());
        highlightsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_INPUT_GAMMA, D2D1_HIGHLIGHTSANDSHADOWS_INPUT_GAMMA.D2D1_HIGHLIGHTSANDSHADOWS_INPUT_GAMMA_SRGB);
        // Unlike the other highlights settings, the mask blur radius is fixed here rather than
        // read from ImageLoader.
        highlightsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_MASK_BLUR_RADIUS, 1.25f);

        brightnessEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Brightness);

        try
        {
            brightnessEffect.SetInput(highlightsEffect.GetOutput(), 0, false);
            // A negative black value v becomes the pair (-v, 0): input -v maps to output black,
            // which crushes the shadows. A positive v becomes (0, v), which lifts black. For
            // v=-0.2 the pair is (0.2, 0); for v=0.2 it is (0, 0.2).
            float blackBrightness = ImageLoader.GetInstance().GetBlackPoint();
            float whiteBrightness = ImageLoader.GetInstance().GetWhitePoint();

            // Brightness
            if (blackBrightness < 0)
            {
                brightnessEffect.SetValue((int)D2D1_BRIGHTNESS_PROP.D2D1_BRIGHTNESS_PROP_BLACK_POINT, new D2D_VECTOR_2F(-blackBrightness, 0));
            }
            else
            {
                brightnessEffect.SetValue((int)D2D1_BRIGHTNESS_PROP.D2D1_BRIGHTNESS_PROP_BLACK_POINT, new D2D_VECTOR_2F(0, blackBrightness));
            }

            if (whiteBrightness < 0)
            {
                // A negative white value w keeps input 1 but maps it to output 1+w, which dims the
                // whites. For w=-0.3 the pair is (1, 0.7); for w=0.3 the other branch gives (0.7,
                // 1), so input 0.7 already reaches full white.
                brightnessEffect.SetValue((int)D2D1_BRIGHTNESS_PROP.D2D1_BRIGHTNESS_PROP_WHITE_POINT, new D2D_VECTOR_2F(1, 1 + (whiteBrightness)));
            }
            else
            {
                brightnessEffect.SetValue((int)D2D1_BRIGHTNESS_PROP.D2D1_BRIGHTNESS_PROP_WHITE_POINT, new D2D_VECTOR_2F(1 - (whiteBrightness), 1));
            }

            // Contrast
            using var contrastEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Contrast);
            // The contrast effect reads the brightness output, so it sees the already remapped
            // black and white points.
            contrastEffect.SetInput(brightnessEffect.GetOutput(), 0, false);

            contrastEffect.SetValue((int)D2D1_CONTRAST_PROP.D2D1_CONTRAST_PROP_CONTRAST, ImageLoader.GetInstance().GetContrast());
            using var gammaEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1GammaTransfer);

            // Gamma
            gammaEffect.SetInput(contrastEffect.GetOutput(), 0, false);
            // The same amplitude, exponent and offset go to the red, green and blue channels,
            // giving a uniform curve. The alpha channel properties are not set here.
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_RED_AMPLITUDE, ImageLoader.GetInstance().GetGammaAmplitude());
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_BLUE_AMPLITUDE, ImageLoader.GetInstance().GetGammaAmplitude());
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_GREEN_AMPLITUDE, ImageLoader.GetInstance().GetGammaAmplitude());

            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_RED_EXPONENT, ImageLoader.GetInstance().GetGammaExponent());
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_BLUE_EXPONENT, ImageLoader.GetInstance().GetGammaExponent());
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_GREEN_EXPONENT, ImageLoader.GetInstance().GetGammaExponent());

            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_RED_OFFSET, ImageLoader.GetInstance().GetGammaOffset());
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_BLUE_OFFSET, ImageLoader.GetInstance().GetGammaOffset());
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_GREEN_OFFSET, ImageLoader.GetInstance().GetGammaOffset());

            using var hueEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1HueRotation);

            // Hue
            hueEffect.SetInput(gammaEffect.GetOutput(), 0, false);
            // The hue rotation angle is passed straight through from ImageLoader.
            hueEffect.SetValue((int)D2D1_HUEROTATION_PROP.D2D1_HUEROTATION_PROP_ANGLE, ImageLoader.GetInstance().GetHueAngle());

            // Saturation
            using var saturationEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Saturation);

            saturationEffect.SetInput(hueEffect.GetOutput(), 0, false);
            saturationEffect.SetValue((int)D2D1_SATURATION_PROP.D2D1_SATURATION_PROP_SATURATION, ImageLoader.GetInstance().GetSaturation());

            // Temperature & Tint
            using var temperatureTint = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1TemperatureTint);

            temperatureTint.SetInput(saturationEffect.GetOutput(), 0, false);
            // Temperature and tint share one effect and both are read from ImageLoader.
            temperatureTint.SetValue((int)D2D1_TEMPERATUREANDTINT_PROP.D2D1_TEMPERATUREANDTINT_PROP_TEMPERATURE, ImageLoader.GetInstance().GetTemperature());
            temperatureTint.SetValue((int)D2D1_TEMPERATUREANDTINT_PROP.D2D1_TEMPERATUREANDTINT_PROP_TINT, ImageLoader.GetInstance().GetTint());

            // Exposure
            using var exposureEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Exposure);

            exposureEffect.SetInput(temperatureTint.GetOutput(), 0, false);
            exposureEffect.SetValue((int)D2D1_EXPOSURE_PROP.D2D1_EXPOSURE_PROP_EXPOSURE_VALUE, ImageLoader.GetInstance().GetExposure());

            // Straighten
            using var straightenEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Straighten);

            straightenEffect.SetInput(exposureEffect.GetOutput(), 0, false);
            straightenEffect.SetValue((int)D2D1_STRAIGHTEN_PROP.D2D1_STRAIGHTEN_PROP_ANGLE, ImageLoader.GetInstance().GetStraightenAngle());
            // The maintain-size property is a BOOL, written as raw bytes. BitConverter.GetBytes on
            // an int yields the four bytes of 1 or 0 that a BOOL property expects.
            if (ImageLoader.GetInstance().StraightenKeepsSize())
            {
                straightenEffect.SetValue((int)D2D1_STRAIGHTEN_PROP.D2D1_STRAIGHTEN_PROP_MAINTAIN_SIZE, D2D1_PROPERTY_TYPE.D2D1_PROPERTY_TYPE_BOOL, BitConverter.GetBytes(1));
            }
            else
            {
                straightenEffect.SetValue((int)D2D1_STRAIGHTEN_PROP.D2D1_STRAIGHTEN_PROP_MAINTAIN_SIZE, D2D1_PROPERTY_TYPE.D2D1_PROPERTY_TYPE_BOOL, BitConverter.GetBytes(0));
            }
            
            // Anisotropic scale mode is always used, whichever maintain-size value was written.
            straightenEffect.SetValue((int)D2D1_STRAIGHTEN_PROP.D2D1_STRAIGHTEN_PROP_SCALE_MODE, D2D1_STRAIGHTEN_SCALE_MODE.D2D1_STRAIGHTEN_SCALE_MODE_ANISOTROPIC);

            // The using declarations dispose the chained effects only at scope exit, after
            // GetD2D1Bitmap1 has read the straighten output. Every upstream effect is therefore
            // still alive at that point.
            return straightenEffect.GetD2D1Bitmap1(deviceContext);
        }
        finally
        {
            // The finally block disposes the brightness effect on both the return path and an
            // exception thrown inside the try.
            if (brightnessEffect is not null)
                brightnessEffect.Dispose();
        }
    }

    /// <summary>
    /// Applies a brightness remap using bias for the black point and brightness for the white
    /// point, and optionally follows it with contrast. Brightness runs for any EffectType other
    /// than None. Contrast runs only when the Contrast flag is set.
    /// </summary>
    public static IComObject<ID2D1Bitmap1>? ApplyBrightnessContrast(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap, EffectType effectType, float bias, float brightness, float contrast)
    {
        if (bitmap is null || effectType == EffectType.None)
            return null;

        using var brightnessEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Brightness);

        brightnessEffect.SetInput(bitmap, 0, false);

        if (bias < 0)
        {
            // These mappings match the black and white mappings in ApplyToneChain. For bias=-0.1
            // the black pair is (0.1, 0); for brightness=0.25 the white pair is (0.75, 1).
            brightnessEffect.SetValue((int)D2D1_BRIGHTNESS_PROP.D2D1_BRIGHTNESS_PROP_BLACK_POINT, new D2D_VECTOR_2F(-bias, 0));
        }
        else
        {
            brightnessEffect.SetValue((int)D2D1_BRIGHTNESS_PROP.D2D1_BRIGHTNESS_PROP_BLACK_POINT, new D2D_VECTOR_2F(0, bias));
        }

        if (brightness < 0)
        {
            brightnessEffect.SetValue((int)D2D1_BRIGHTNESS_PROP.D2D1_BRIGHTNESS_PROP_WHITE_POINT, new D2D_VECTOR_2F(1, 1 + (brightness)));
        }
        else
        {
            brightnessEffect.SetValue((int)D2D1_BRIGHTNESS_PROP.D2D1_BRIGHTNESS_PROP_WHITE_POINT, new D2D_VECTOR_2F(1 - (brightness), 1));
        }

        // The contrast effect is created inside this block and disposed on leaving it, which
        // happens after its bitmap has been taken.
        if ((effectType & EffectType.Contrast) == EffectType.Contrast)
        {
            using var contrastEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Contrast);

            contrastEffect.SetInput(brightnessEffect.GetOutput(), 0, false);
            contrastEffect.SetValue((int)D2D1_CONTRAST_PROP.D2D1_CONTRAST_PROP_CONTRAST, contrast);

            return contrastEffect.GetD2D1Bitmap1(deviceContext);
        }

        // When the Contrast flag is absent, the result comes from the brightness effect alone.
        return brightnessEffect.GetD2D1Bitmap1(deviceContext);
    }

    /// <summary>
    /// Sets only the red, green and blue exponents, all to the same gamma value. Amplitude and
    /// offset stay at the effect's own values, and the EffectType only gates the early null return.
    /// </summary>
    public static IComObject<ID2D1Bitmap1>? ApplyGamma(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap, EffectType effectType, float gamma)
    {
        if (bitmap is null || effectType == EffectType.None)
            return null;

        using var gammaEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1GammaTransfer);
        {
            gammaEffect.SetInput(bitmap, 0, false);
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_RED_EXPONENT, gamma);
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_BLUE_EXPONENT, gamma);
            gammaEffect.SetValue((int)D2D1_GAMMATRANSFER_PROP.D2D1_GAMMATRANSFER_PROP_GREEN_EXPONENT, gamma);

            return gammaEffect.GetD2D1Bitmap1(deviceContext);
        }
    }

    /// <summary>
    /// Passes every highlights/shadows setting through from the arguments. The EffectType only
    /// decides whether null is returned.
    /// </summary>
    public static IComObject<ID2D1Bitmap1>? ApplyHighlightsAndShadows(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap, EffectType effectType, float highlights, float shadows, float clarity, D2D1_HIGHLIGHTSANDSHADOWS_INPUT_GAMMA inputGamma, float maskBlurRadius)
    {
        if (bitmap is null || effectType == EffectType.None)
            return null;

        using var highlightsShadowsEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1HighlightsShadows);

        highlightsShadowsEffect.SetInput(bitmap, 0, false);
        highlightsShadowsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_HIGHLIGHTS, highlights);
        highlightsShadowsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_SHADOWS, shadows);
        highlightsShadowsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_CLARITY, clarity);
        highlightsShadowsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_INPUT_GAMMA, inputGamma);
        highlightsShadowsEffect.SetValue((int)D2D1_HIGHLIGHTSANDSHADOWS_PROP.D2D1_HIGHLIGHTSANDSHADOWS_PROP_MASK_BLUR_RADIUS, maskBlurRadius);

        return highlightsShadowsEffect.GetD2D1Bitmap1(deviceContext);
    }

    public static IComObject<ID2D1Bitmap1>? ApplyCrop(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap, float left, float top, float right, float bottom)
    {
        if (bitmap is null)
            return null;

        using var crop = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Crop);

        crop.SetInput(bitmap, 0, false);
        // The crop rectangle is packed as (left, top, right, bottom) in a 4-vector, in the
        // bitmap's coordinate space.
        crop.SetValue((int)D2D1_CROP_PROP.D2D1_CROP_PROP_RECT, new D2D_VECTOR_4F(left, top, right, bottom));

        return crop.GetD2D1Bitmap1(deviceContext);
    }

    /// <summary>
    /// Crops the bitmap, then composites the cropped image over an opaque white canvas the size of
    /// the source, so the area outside the crop rectangle shows white. The white canvas is painted
    /// by drawing a flood effect on the device context.
    /// </summary>
    public static IComObject<ID2D1Bitmap1>? ApplyCropAndFill(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap, float left, float top, float right, float bottom)
    {
        if (bitmap is null)
            return null;

        using var crop = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Crop);
        crop.SetInput(bitmap, 0, false);
        crop.SetValue((int)D2D1_CROP_PROP.D2D1_CROP_PROP_RECT, new D2D_VECTOR_4F(left, top, right, bottom));
        
        // The canvas must be created with the TARGET option so it can become the context's target
        // below. The canvas uses premultiplied BGRA at 96 DPI.
        var properties = new D2D1_BITMAP_PROPERTIES1(){
            bitmapOptions = D2D1_BITMAP_OPTIONS.D2D1_BITMAP_OPTIONS_TARGET,
            pixelFormat = new D2D1_PIXEL_FORMAT(){alphaMode = D2D1_ALPHA_MODE.D2D1_ALPHA_MODE_PREMULTIPLIED, format = DXGI_FORMAT.DXGI_FORMAT_B8G8R8A8_UNORM}, dpiX= 96, dpiY = 96
        };

        // The canvas takes the source bitmap's size, converted to integer pixel dimensions.
        var targetSize = bitmap.GetSize().ToD2D_SIZE_U();
        using var whiteCanvas = deviceContext.CreateBitmap<ID2D1Bitmap1>(targetSize, properties);
        using var flood = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Flood);

        // Colour (1,1,1,1) is opaque white.
        flood.SetValue((int)D2D1_FLOOD_PROP.D2D1_FLOOD_PROP_COLOR, new D2D_VECTOR_4F(1, 1, 1, 1));
        // The current target is saved here so it can be restored after drawing. Drawing into
        // whiteCanvas requires switching the context's target, and leaving it switched would send
        // later drawing on this context to the white canvas.
        deviceContext.Object.GetTarget(out var previous);
        // The wrapper around the saved target is disposed right after the target is restored, in
        // the lines that follow.
        var previousTarget = new ComObject<ID2D1Image>(previous, true);

        // BeginDraw and EndDraw must bracket the DrawImage call while whiteCanvas is the target.
        deviceContext.SetTarget(whiteCanvas);
        deviceContext.BeginDraw();
        deviceContext.DrawImage(flood.GetOutput(), D2D1_INTERPOLATION_MODE.D2D1_INTERPOLATION_MODE_LINEAR, D2D1_COMPOSITE_MODE.D2D1_COMPOSITE_MODE_SOURCE_OVER);
        deviceContext.EndDraw();
        deviceContext.SetTarget(previousTarget);
        previousTarget.Dispose();

        using var composite = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Composite);

        // Input 0 is the destination (the white canvas) and input 1 is drawn over it, so the
        // cropped image sits on top of the white.
        composite.SetInput(whiteCanvas, 0, false);
        composite.SetInput(crop.GetOutput(), 1, false);

        return composite.GetD2D1Bitmap1(deviceContext);
    }

    /// <summary>
    /// Inverts the colours of the bitmap with the built-in invert effect and no extra properties.
    /// </summary>
    public static IComObject<ID2D1Bitmap1>? ApplyInvert(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap)
    {
        if (bitmap is null)
            return null;

        using var invert = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Invert);

        invert.SetInput(bitmap, 0, false);

        return invert.GetD2D1Bitmap1(deviceContext);
    }

    /// <summary>
    /// Picks one of three grey conversions. The EffectType is compared for equality, so a combined
    /// flag value, or any other value, matches no branch and the method returns null.
    /// </summary>
    public static IComObject<ID2D1Bitmap1>? ApplyGrayscale(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap, EffectType effectType)
    {
        if (bitmap is null)
            return null;

        IComObject<ID2D1Bitmap1>? retVal = null;

        if (effectType == EffectType.GrayscaleBT601)
        {
            // BT601 uses the built-in grayscale effect, while the other two standards use explicit
            // colour matrices.
            using var grayScaleBT601 = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Grayscale);

            grayScaleBT601.SetInput(bitmap, 0, false);

            retVal = grayScaleBT601.GetD2D1Bitmap1(deviceContext);
        }

        if (effectType == EffectType.GrayscaleBT709)
        {
            using var grayScaleBT709 = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1ColorMatrix);

            grayScaleBT709.SetInput(bitmap, 0, false);

            // Each of the first four rows holds one input channel's weights for the output R, G, B
            // and A, and the fifth row is a constant offset. R, G and B all become
            // 0.2126R+0.7152G+0.0722B, and alpha is copied. The weights sum to 1.0, so white stays
            // white and pure red becomes 0.2126 grey.
            D2D_MATRIX_5X4_F matrix = new
            (
            0.2126f, 0.2126f, 0.2126f, 0f,
			0.7152f, 0.7152f, 0.7152f, 0f,
			0.0722f, 0.0722f, 0.0722f, 0f,
			     0f,      0f,      0f, 1f,
			     0f,      0f,      0f, 0f
                );

            grayScaleBT709.SetValue((int)D2D1_COLORMATRIX_PROP.D2D1_COLORMATRIX_PROP_COLOR_MATRIX, matrix);

            retVal = grayScaleBT709.GetD2D1Bitmap1(deviceContext);
        }

        if (effectType == EffectType.GrayscaleBT2100)
        {
            using var grayScaleBT2100 = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1ColorMatrix);

            grayScaleBT2100.SetInput(bitmap, 0, false);

            // This uses the same layout with BT.2100 weights, which also sum to 1.0
            // (0.2627+0.678+0.0593). Pure green becomes 0.678 grey.
            D2D_MATRIX_5X4_F matrix = new
            (
            0.2627f, 0.2627f, 0.2627f, 0f,
			0.678f , 0.678f , 0.678f , 0f,
			0.0593f, 0.0593f, 0.0593f, 0f,
			     0f,      0f,      0f, 1f,
			     0f,      0f,      0f, 0f
                );

            grayScaleBT2100.SetValue((int)D2D1_COLORMATRIX_PROP.D2D1_COLORMATRIX_PROP_COLOR_MATRIX, matrix);

            retVal = grayScaleBT2100.GetD2D1Bitmap1(deviceContext);
        }

        // At most one branch can match, so retVal is either that branch's bitmap or null.
        return retVal;
    }

    public static IComObject<ID2D1Bitmap1>? ApplySharpen(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap)
    {
        if (bitmap is null)
            return null;

        using var sharpenEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1Sharpen);

        sharpenEffect.SetInput(bitmap, 0, false);
        // Sharpness and threshold are fixed at 1 and 0.35 rather than passed in.
        sharpenEffect.SetValue((int)D2D1_SHARPEN_PROP.D2D1_SHARPEN_PROP_SHARPNESS, 1f);
        sharpenEffect.SetValue((int)D2D1_SHARPEN_PROP.D2D1_SHARPEN_PROP_THRESHOLD, 0.35f);

        return sharpenEffect.GetD2D1Bitmap1(deviceContext);
    }

    public static IComObject<ID2D1Bitmap1>? ApplyGaussianBlur(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap)
    {
        if (bitmap is null)
            return null;

        using var gaussianBlurEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1GaussianBlur);

        gaussianBlurEffect.SetInput(bitmap, 0, false);
        // A fixed standard deviation of 3 is used. The hard border mode keeps the blur from
        // sampling transparent pixels beyond the edges.
        gaussianBlurEffect.SetValue((int)D2D1_GAUSSIANBLUR_PROP.D2D1_GAUSSIANBLUR_PROP_STANDARD_DEVIATION, 3.0f);
        gaussianBlurEffect.SetValue((int)D2D1_GAUSSIANBLUR_PROP.D2D1_GAUSSIANBLUR_PROP_BORDER_MODE, D2D1_BORDER_MODE.D2D1_BORDER_MODE_HARD);

        return gaussianBlurEffect.GetD2D1Bitmap1(deviceContext);
    }

    public static IComObject<ID2D1Bitmap1>? ApplyDirectionalBlur(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap)
    {
        if (bitmap is null)
            return null;

        using var directionalBlurEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1DirectionalBlur);

        directionalBlurEffect.SetInput(bitmap, 0, false);
        // Like the Gaussian blur, this uses a fixed deviation of 3 and a hard border. The blur
        // angle is not set.
        directionalBlurEffect.SetValue((int)D2D1_DIRECTIONALBLUR_PROP.D2D1_DIRECTIONALBLUR_PROP_STANDARD_DEVIATION, 3f);
        directionalBlurEffect.SetValue((int)D2D1_DIRECTIONALBLUR_PROP.D2D1_DIRECTIONALBLUR_PROP_BORDER_MODE, D2D1_BORDER_MODE.D2D1_BORDER_MODE_HARD);

        return directionalBlurEffect.GetD2D1Bitmap1(deviceContext);
    }

    public static IComObject<ID2D1Bitmap1>? ApplyEdgeDetect(IComObject<ID2D1DeviceContext6> deviceContext, IComObject<ID2D1Bitmap>? bitmap)
    {
        if (bitmap is null)
            return null;

        using var edgeDetectEffect = deviceContext.CreateEffect(Direct2DEffects.CLSID_D2D1EdgeDetection);

        edgeDetectEffect.SetInput(bitmap, 0, false);
        edgeDetectEffect.SetValue((int)D2D1_EDGEDETECTION_PROP.D2D1_EDGEDETECTION_PROP_STRENGTH, 0.5f);
        // Sobel mode is used with no pre-blur, a fixed strength of 0.5, and premultiplied alpha
        // handling.
        edgeDetectEffect.SetValue((int)D2D1_EDGEDETECTION_PROP.D2D1_EDGEDETECTION_PROP_BLUR_RADIUS, 0f);
        edgeDetectEffect.SetValue((int)D2D1_EDGEDETECTION_PROP.D2D1_EDGEDETECTION_PROP_MODE, D2D1_EDGEDETECTION_MODE.D2D1_EDGEDETECTION_MODE_SOBEL);
        edgeDetectEffect.SetValue((int)D2D1_EDGEDETECTION_PROP.D2D1_EDGEDETECTION_PROP_ALPHA_MODE, D2D1_ALPHA_MODE.D2D1_ALPHA_MODE_PREMULTIPLIED);

        return edgeDetectEffect.GetD2D1Bitmap1(deviceContext);
    }
    #endregion
}

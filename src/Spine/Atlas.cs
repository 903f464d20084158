/*
 * Texture filter, wrap and pixel format enums; their defaults are Nearest, MirroredRepeat and
 * Alpha.
 */
namespace Spine {
	public enum TextureFilter { Nearest, Linear, MipMap, MipMapNearestNearest, MipMapLinearNearest, MipMapNearestLinear, MipMapLinearLinear };
	public enum TextureWrap { MirroredRepeat, ClampToEdge, Repeat };
	public enum Format { Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888 };
}

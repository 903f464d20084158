/// <summary>
/// Converts between numbers and fixed-size byte arrays. When asc is true the most significant byte
/// comes first, so getBytes(258, true) gives {0,0,1,2); otherwise the least significant byte comes
/// first. Floats travel as int hundredths: 1.5f becomes 150, getFloat divides by 100, and the cast
/// truncates toward zero, so 1.239f comes back as 1.23. The readers fold in every byte of the
/// array, so the array length sets the width, and full 2-, 4- or 8-byte negatives keep their sign.
/// getBool and getByte read only the first byte and ignore asc.
/// </summary>
public class TypeConvert
{
	public static byte[] getBytes(float s, bool asc)
	{
		//float 保存的时候 * 100 取对应的int 动画的时候在除以100
		int f32 = (int) (s * 100);
		return getBytes(f32, asc);
	}
	
	//short -- 有符号
	public static  byte[] getBytes(short s, bool asc) {  
		byte[] buf = new byte[2];  
		if (asc) {  
			for (int i = buf.Length - 1; i >= 0; i--) {  
				buf[i] = (byte) (s & 0x00ff);  
				s >>= 8;
			}  
		} else {  
			for (int i = 0; i < buf.Length; i++) {  
				buf[i] = (byte) (s & 0x00ff);  
				s >>= 8;  
			}  
		}  
		return buf;  
}  
	//int -- 有符号
	public static  byte[] getBytes(int s, bool asc) {  
		byte[] buf = new byte[4];  
		if (asc) {  
			for (int i = buf.Length - 1; i >= 0; i--) {  
				buf[i] = (byte) (s & 0x000000ff);  
				s >>= 8;
			}  
		} else {  
			for (int i = 0; i < buf.Length; i++) {  
				buf[i] = (byte) (s & 0x000000ff);  
				s >>= 8;  
			}  
		}  
		return buf;  
}  
	//long -- 有符号
	public static  byte[] getBytes(long s, bool asc) {  
		byte[] buf = new byte[8];  
		if (asc) {  
			for (int i = buf.Length - 1; i >= 0; i--) {  
				buf[i] = (byte) (s & 0x000000ff);  
				s >>= 8;
			}  
		} else {  
			for (int i = 0; i < buf.Length; i++) {  
				buf[i] = (byte) (s & 0x000000ff);  
				s >>= 8;  
			}  
		}  
		return buf;  
	}
	
	//boolean -- 1字节
	public static  bool getBool(byte[] buf, bool asc) {  
		if (buf[0]==0) {  
			return false;  
		}else{
			return true;
		}
	}
	
	//byte -- 有符号
	public static  byte getByte(byte[] buf, bool asc) {  
		return buf[0];  
	}  
	
	public static float getFloat(byte[] buf,bool asc)
	{
		int intValue = getInt (buf, asc);
		float floatValue = (float)intValue;
		return floatValue / 100;
	}
	//short -- 有符号
	public static short getShort(byte[] buf, bool asc) {  
		short r = 0;  
		if (!asc) {  
			for (int i = buf.Length - 1; i >= 0; i--) {  
				r <<= 8;  
				r |= (short)(buf[i] & 0x00ff);  
			}  
		} else {  
			for (int i = 0; i < buf.Length; i++) {  
				r <<= 8;  
				r |= (short)(buf[i] & 0x00ff);  
			}  
		}  

		return r;  
	}  
	//int -- 有符号
	public static int getInt(byte[] buf, bool asc) {  
		int r = 0;  
		if (!asc) {  
			for (int i = buf.Length - 1; i >= 0; i--) {  
				r <<= 8;  
				r |= (buf[i] & 0x000000ff);  
			}  
		} else {  
			for (int i = 0; i < buf.Length; i++) {  
				r <<= 8;  
				r |= (buf[i] & 0x000000ff);  
			}  
		}  
		
		return r;  
	}  
	
	//long -- 有符号
	public static long getLong(byte[] buf, bool asc) {  
		long r = 0;  
		if (!asc) {  
			for (int i = buf.Length - 1; i >= 0; i--) {  
				r <<= 8;  
				r |= (buf[i] & 0x00000000000000ff);  
			}  
		} else {  
			for (int i = 0; i < buf.Length; i++) {  
				r <<= 8;  
				r |= (buf[i] & 0x00000000000000ff);  
			}  
		}  
		return r;  
	}  
}

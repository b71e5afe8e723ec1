using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Reflection.Emit;

namespace BrivaRix
{
    //보안관련 '혹시나' 생각한 부분들을 구현한 코드
    //AES는 RijndaelManaged를 사용하면 됨
    public class GLSecurity
    {
        public GLSecurity()
        { 
        
        }

        //AES encrypt 결과에 붙는 head
        private static byte[] headLCAES = new byte[] { (byte)'G', (byte)'L', (byte)0x80, (byte)'R' };

        //key는 256bit 길이, 32Byte를 사용할 필요가 있음.
        private static byte[] keyLCAES = System.Text.Encoding.ASCII.GetBytes("PLACEHOLDER_AES_KEY_32_BYTES_000");

		//IsEncryptedByLCAES 메소드는 이 byte[]가 LCAES 방식으로 암호화된 정보인지 확인합니다.
		//- bytes : 결과(Boolean)를 확인하고자 하는 암화화된 정보
		//- 결과 : bytes가 LCAES 방식으로 암호화된 정보인지 아닌지를 나타내는 결과
		public static bool IsEncryptedByLCAES(byte[] bytes)
        {
			//LCAES 방식으로 암호화된 정보는 head가 4byte 들어가있습니다. 따라서 전체 길이가 head 길이보다 커야 함
			//따라서 head보다 데이터 길이가 작다면, 암호화되지 않은 데이터입니다.
			if (bytes != null && bytes.Length > headLCAES.Length)
            {
                // Only the first four bytes are compared, so any buffer longer than the head that
                // starts with those bytes counts as encrypted.
                byte[] head = new byte[headLCAES.Length];
                //데이터에서 head에 해당되는 정보를 만든 후,
                Array.Copy(bytes, 0, head, 0, headLCAES.Length);
                //LCAES 방식의 head와 같은지 확인
                if (head.SequenceEqual(headLCAES))
                {
                    //같다면 암호화된 데이터
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //head보다 데이터의 길이가 작다면 암호화된 데이터일 수가 없음
                return false;
            }
        }
        
        //LCAES 암호화 (결과물이 head + 암호화된 데이터의 형태로 반환됨.)
        public static byte[] EncryptBytesByLCAES(byte[] bytes) {
            RijndaelManaged rm = new RijndaelManaged();
            rm.Key = keyLCAES;
            // ECB uses no IV, so the key alone pairs encryption with decryption;
            // DecryptBytesByLCAES must set the same key, mode and padding.
            rm.Mode = CipherMode.ECB;
            // ISO10126 fills padding with random bytes, so output grows to the next 16-byte block.
            // For example, 20 bytes become 32, or 36 with the head, and 32 bytes become 48.
            rm.Padding = PaddingMode.ISO10126;
            //암호화
            ICryptoTransform ct = rm.CreateEncryptor();
            byte[] encBytes = ct.TransformFinalBlock(bytes, 0, bytes.Length);
            //암호화된 데이터의 맨 처음에 head 추가
            byte[] dstBytes = new byte[encBytes.Length + headLCAES.Length];
            Array.Copy(headLCAES, 0, dstBytes, 0, headLCAES.Length);
            Array.Copy(encBytes, 0, dstBytes, headLCAES.Length, encBytes.Length);
            
            //암호화된 데이터 리턴
            return dstBytes;
        }
        
        //LCAES 복호화 (인풋 데이터의 맨처음 head의 4byte는 제거 후 복호화 -> head + 암호화된 데이터를 가져옴)
        public static byte[] DecryptBytesByLCAES(byte[] bytes)
        {
            //복호화를 진행하기 전 맨 처음에 있는 head 제거
            byte[] encBytes = new byte[bytes.Length - headLCAES.Length];
            // Precondition: bytes holds the head followed by ciphertext. Input shorter than the
            // head gives a negative array length and throws.
            Array.Copy(bytes, headLCAES.Length, encBytes, 0, bytes.Length - headLCAES.Length);
            //복호화를 진행
            RijndaelManaged rm = new RijndaelManaged();
            rm.Key = keyLCAES;
            rm.Mode = CipherMode.ECB;
            rm.Padding = PaddingMode.ISO10126;

            ICryptoTransform ct = rm.CreateDecryptor();
            // Throws when the ciphertext length is not a whole number of 16-byte blocks.
            byte[] decBytes = ct.TransformFinalBlock(encBytes, 0, encBytes.Length);
            //복호화된 데이터 리턴
            return decBytes;
        }
    }
}

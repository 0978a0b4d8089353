// Stand-in of the outside MD5 helper that the highscore code calls: the lowercase hex MD5 of the string's UTF-8 bytes.
using System.Security.Cryptography;
using System.Text;

public static class Md5
{
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
		var sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash) sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}

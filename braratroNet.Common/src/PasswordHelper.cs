using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace braratroNet.Common
{
	public static class PasswordHelper
	{
		/// <summary>
		/// SHA-1 of the UTF-8 password as lower-case hex; null stays null.
		/// </summary>
		public static string GetPasswordHash(string password)
		{
			if (password == null)
				return null;
			using (var sha1 = SHA1.Create())
			{
				return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2")));
			}
		}
	}
}

using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace STM32_Flasher.Parsers
{
	/// <summary>
	/// MD5 Checker for .SYSTART files.
	/// </summary>
	public class MD5Systart
	{
		public const int MD5_OK = 0;

		public const int MD5_ERROR_FILE = -1;
		public const int MD5_ERROR_CALC = -2;
		public const int MD5_ERROR_INVALID_RECORD = -3;
		public const int MD5_ERROR_INVALID_ARGUMENTS = -4;

		public const int MD5_WRONG = -5;

		private const int IHEX_DATA_OFFSET = 9;
		private const int IHEX_CHECKSUM_LEN = 2;
		public const int IHEX_MAX_DATA_LEN = 512;

		private const int IHEX_ASCII_HEX_BYTE_LEN = 2;

		public const int MD5_RECORD_SYS_LEN = 45;
		public const int MD5_RECORD_BIN_LEN = 16;


		private byte[] _content;

		private byte[] _md5hash;

		private int _status;
		public int Status { get { return _status; } }


		/// <summary>
		/// Init MD5Systart with the file's content and the hash from the record
		/// </summary>
		/// <param name="content"></param>
		/// <param name="hash"></param>
		public MD5Systart(byte[] content, byte[] hash)
		{
			_content = content;
			_md5hash = hash;
		}

		/// <summary>
		/// Calculates the real hash of the file and compare it to it's current hash.
		/// </summary>
		/// <returns>True = Success, False = Failure</returns>
		public bool Verify()
		{
			byte[] hashrealcontent, hashsysrecord;

			if (_content == null || _md5hash == null)
			{
				_status = MD5_ERROR_INVALID_ARGUMENTS;
				return false;
			}

			if (_content.Length == 0 || _md5hash.Length == 0)
			{
				_status = MD5_ERROR_FILE;
				return false;
			}

			//Calculate MD5 hash for current content
			try
			{
				using (MD5 md5 = MD5.Create())
				{
					hashrealcontent = md5.ComputeHash(_content);
				}
			}
			catch
			{
				_status = MD5_ERROR_CALC;
				return false;
			}

			//Parse MD5 hash string to binary MD5
			if (!Extract_MD5hex(out hashsysrecord))
			{
				_status = MD5_ERROR_INVALID_RECORD;
				return false;
			}

			//Compare hashes
			if (!hashrealcontent.SequenceEqual(hashsysrecord))
			{
				_status = MD5_WRONG;
				return false;
			}

			_status = MD5_OK;
			return true;
		}

		private bool Extract_MD5hex(out byte[] md5)
		{
			md5 = new byte[MD5_RECORD_BIN_LEN];
			byte[] md5chars = new byte[MD5_RECORD_BIN_LEN * IHEX_ASCII_HEX_BYTE_LEN]; //16byte->32char;  2byte->1char; 16bytes->32chars

			try
			{
				Array.Copy(_md5hash, IHEX_DATA_OFFSET, md5chars, 0, (MD5_RECORD_BIN_LEN * IHEX_ASCII_HEX_BYTE_LEN));
				var temp_string = Encoding.ASCII.GetString(md5chars);
				md5 = Enumerable.Range(0, temp_string.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(temp_string.Substring(x, 2), 16)).ToArray();
			}
			catch
			{
				return false;
			}

			return true;
		}
	}
}

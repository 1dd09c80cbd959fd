/*
 * Plain data holder linking an integer item key, an Oid string and a start time.
 */
using System;
namespace MITEZA.SharedSettings.Models
{
	public class SharedItem
	{
		public int KeyProdQueryItem
		{
			get;
			set;
		}
		public string Oid
		{
			get;
			set;
		}
		public DateTime SharingBegun
		{
			get;
			set;
		}
	}
}

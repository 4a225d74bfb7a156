/*
 * Helpers for server requests: an MD5 signature string and an integer form of a dotted version
 * number.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Text;

public class ServerCommon
{
	public static string Md5Sum(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hash bytes to a string (base 16)
		string hashString = string.Empty;
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Two lowercase hex digits per byte, so the 16-byte digest gives 32 characters.
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}

	public static int versionValue(string version)
	{
		if(version == string.Empty || version == null)
		{
			return 0;
		}
		
		// Weights are 1000000, 10000 and 100, so "1.6.3" gives 1060300; a fourth part is ignored
		// and non-numeric parts throw.
		string[] semver = version.Split('.');
		int res = 0, unit = 1000000;
		for(int i = 0; i < semver.Length; i++)
		{
			 
			res += int.Parse(semver[i]) * unit;
			unit = unit / 100;
			if(unit == 1)
			{
				break;
			}
		}
		return res;
	}
}

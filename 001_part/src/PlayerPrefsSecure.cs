using UnityEngine;
using System;
using System.Text;

// PlayerPrefs with names and values obfuscated (XOR with a key, then Base64), so stored numbers are not plain
public static class PlayerPrefsSecure
{
	const string key = "Fl4ppyD34thRun";
	
	static string Encode( string plain )
	{
		return Convert.ToBase64String( Xor( Encoding.UTF8.GetBytes( plain ) ) );
	}
	
	static byte[] Xor( byte[] bytes )
	{
		for( int i = 0; i < bytes.Length; i++ )
			bytes[ i ] ^= (byte)key[ i % key.Length ];
		
		return bytes;
	}
	
	// "" when nothing is stored
	public static string GetString( string name )
	{
		return Encoding.UTF8.GetString( Xor( Convert.FromBase64String( PlayerPrefs.GetString( Encode( name ) ) ) ) );
	}
	
	public static void SetString( string name, string value )
	{
		PlayerPrefs.SetString( Encode( name ), Encode( value ) );
	}
	
	// 0 when nothing is stored
	public static int GetInt( string name )
	{
		int value;
		int.TryParse( GetString( name ), out value );
		return value;
	}
	
	public static void SetInt( string name, int value )
	{
		SetString( name, value.ToString() );
	}
}

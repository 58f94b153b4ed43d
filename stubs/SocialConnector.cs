// Stand-in for the phone's share sheet plug-in: it writes what would be shared.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		Debug.Log("[Share] " + text + url + " image " + textureUrl + (File.Exists(textureUrl) ? " (found)" : " (missing)"));
	}
}

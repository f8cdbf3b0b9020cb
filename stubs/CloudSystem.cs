// Stand-in for the cloud save (Google Play's saved games, not rebuilt): keeps the last bytes saved.
using System;

public static class CloudSystem
{
	public static byte[] saved;

	public static void Save(byte[] data)
	{
		saved = data;
	}

	public static void Load(Action<byte[]> onLoaded, Action onFailed)
	{
		if (saved == null)
			onFailed();
		else
			onLoaded(saved);
	}
}

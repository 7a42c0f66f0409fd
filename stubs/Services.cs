// Stand-in for the Unity engine's platform services: sign-in always refuses; billing answers unpaid unless a test's own call makes it pay.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private class LocalUser : SocialPlatforms.ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
	}
}

namespace UnityEngine.Purchasing
{
	public class Product
	{
		public readonly string id;
		public Product(string id) { this.id = id; }
	}

	public static class Billing
	{
		public static bool paying;
		public static bool Purchase(Product product) { return paying; }
	}
}

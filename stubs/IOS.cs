// Stand-in for the iOS plugin's store types, for the build only: StoreLibrary's iOS handlers are registered nowhere.
using UnionAssets.FLE;

public class IOSInAppPurchaseManager
{
	public static IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager();

	public void removeEventListener(string eventName, EventHandlerFunction handler) {}
}

public class IOSStoreKitResponse
{
	public InAppPurchaseState state;
	public string productIdentifier;
}

public class IOSStoreKitVerificationResponse
{
}

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object data;
	}
}

/*
 * Offers a bomb purchase when the game is ending: the player either ends the game or buys a bomb,
 * and the store's purchase result decides whether play continues. A UseBomb result consumes the
 * purchase, hides the screen and fires the bomb before clearing game over. A Failed result ends
 * the game and shows a message.
 */
using UnityEngine;

public class UseBombScreen : MonoBehaviour {

    void Start()
    {
        // Subscribed once in Start. Ending the game, receiving a result or leaving the scene
        // unsubscribes, so a later purchase needs a new subscription.
        StoreLibrary.PurchaseCallback += PurchaseCallbackListener;
    }

    void OnDestroy()
    {
        StoreLibrary.PurchaseCallback -= PurchaseCallbackListener;
    }

	public void ShowUseBombScreen () {
        gameObject.SetActive(true);
	}

    public void EndGameButtonClick()
    {
        StoreLibrary.PurchaseCallback -= PurchaseCallbackListener;

        gameObject.SetActive(false);
        GameMaster.Instance.GameOver();
    }

    public void UseBombButtonClick()
    {
        StoreLibrary.BuyUseBomb();
    }

    public MessageWindow MessageWindow;

    private void PurchaseCallbackListener(StoreLibrary.PurchaseResultTypes Type)
    {
        // Removing the listener first means only the first result is handled; any other result
        // type leaves the screen shown.
        StoreLibrary.PurchaseCallback -= PurchaseCallbackListener;

        if (Type == StoreLibrary.PurchaseResultTypes.UseBomb)
        {
            StoreLibrary.ConsumeUseBomb();
            gameObject.SetActive(false);
            GameMaster.Instance.SlideNewItemBar(0.0f);
            GameMaster.Instance.UsePower(1000);
            GameMaster.Instance.RemoveGameOver();

            return;
        }
        else if (Type == StoreLibrary.PurchaseResultTypes.Failed)
        {
            gameObject.SetActive(false);
            GameMaster.Instance.GameOver();
            MessageWindow.ShowMessageWindow("There was a problem with your purchase!");
        }
    }
}

/*
 * Forwards a button call to GameController to open the next food.
 */
using UnityEngine;

public class OpenNextFood : MonoBehaviour
{
    public void Open()
    {
        GameController.Instance().OpenNextFood();
    }
}

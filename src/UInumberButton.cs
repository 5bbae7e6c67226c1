/*
 * Shows a number on a button label, with 10 displayed as "-".
 */
using UnityEngine;

public class UInumberButton : MonoBehaviour
{
    public UILabel numberLabel;
    public UISprite borderSprite;

    public void setNumber(int number)
    {
        string newText = number.ToString();

        if (number == 10)
            newText = "-";

        numberLabel.text = newText;
    }
}

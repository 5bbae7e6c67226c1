/*
 * Shows one lap's cash bonus as "+$" and the amount, and hides itself on Clear.
 */
using UnityEngine;

public class UIlapPrizeItem : MonoBehaviour
{
    public UILabel cashLabel;

    public void SetPrize(int prize)
    {
        NGUITools.SetActive(gameObject, true);
        cashLabel.text = "+$"+prize.ToString();
    }

    public void Clear()
    {
        NGUITools.SetActive(gameObject, false);
    }
}

/*
 * Each time the object is enabled, one tip is picked at random, lower-cased and prefixed with the
 * preface.
 */
using UnityEngine;

public class UIRandomTip : MonoBehaviour
{
    public UILabel tipLabel;
    public string preface = "TIP: ";
    public string[] tips;
    
    void OnEnable()
    {
        string tip = tips[Random.Range(0, tips.Length)];
        tipLabel.text = preface + tip.ToLower();
    }

}

using UnityEngine;

/// <summary>
/// The paint colours of the paint shop. A colour's id (body, number fill, inner and outer border)
/// is its index in swatches.
/// </summary>
public class ColorSwatchDatabase : MonoBehaviour
{
    static ColorSwatchDatabase instance;

    public static ColorSwatchDatabase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ColorSwatchDatabase>();
            }

            return instance;
        }
    }

    public Color[] swatches;

    /// <summary>
    /// Ids of the colours a new player's car may get.
    /// </summary>
    public int[] defaultIds;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The colour of a swatch id.
    /// </summary>
    public Color GetColorFromId(int id)
    {
        return swatches[id];
    }

    public int GetRandomDefaultId()
    {
        return defaultIds[Random.Range(0, defaultIds.Length)];
    }
}

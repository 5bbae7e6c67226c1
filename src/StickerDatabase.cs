using UnityEngine;
using System.Collections.Generic;

namespace TABS.Databases.Stickers
{
    /// <summary>
    /// Every hood sticker. A sticker's id (CosmeticData.hoodStickerId) is its index in hoods, and
    /// ownership is saved in that order.
    /// </summary>
    public class StickerDatabase : MonoBehaviour
    {
        static StickerDatabase instance;

        public static StickerDatabase Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<StickerDatabase>();
                }

                return instance;
            }
        }

        public List<StickerData> hoods = new List<StickerData>();

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// A random sticker the player doesn't own yet, or null when they own them all.
        /// </summary>
        public StickerData RandomUnpurchasedHoodSticker()
        {
            List<StickerData> unpurchased = hoods.FindAll(x => !x.purchased);

            if (unpurchased.Count == 0)
            {
                return null;
            }

            return unpurchased[Random.Range(0, unpurchased.Count)];
        }
    }
}

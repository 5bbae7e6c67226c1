using UnityEngine;

namespace TABS.Databases.Stickers
{
    /// <summary>
    /// One hood sticker: its menu icon, price, whether the player owns it, and the decal texture
    /// the car shows.
    /// </summary>
    [System.Serializable]
    public class StickerData
    {
        public string name;
        public string iconSpritename;
        public int price;
        public bool purchased;

        /// <summary>
        /// Resources path of the decal texture.
        /// </summary>
        public string texturePath;

        public Texture2D LoadTexture()
        {
            return Resources.Load<Texture2D>(texturePath);
        }
    }
}

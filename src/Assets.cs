using System.IO;
using System.Reflection;
using UnityEngine;
using R2API;

namespace Cooler
{
    // The asset loader and bank loader reside in here 
    class Assets
    {
        // Our variables
        public static AssetBundle MainAssetBundle = null;

        // method to load our Assets
        public static void PopulateAssets()
        {
            // Only the bundle load is guarded, so calling this twice skips the bundle but still
            // reads the sound bank again.
            if (MainAssetBundle == null)
                //loading the assetbundle from disk
                using (var assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cooler.coolerassets"))
                {
                    MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
                }

            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cooler.Cooler.bnk"))
            {
                // The buffer is sized to the whole resource so the bank is handed over as one
                // complete array.
                byte[] array = new byte[manifestResourceStream.Length];
                manifestResourceStream.Read(array, 0, array.Length);
                SoundAPI.SoundBanks.Add(array);
            }
        }
    }
}

/*
 * Turns a short asset name into a full resource path string, one method per asset kind, each with
 * its own folder and usually a fixed file extension. Only the dictionary and font lookups read
 * shared state, the current language from GameEntry.Localization, so their result changes when the
 * language changes. The other methods are pure string formatting with no checks on the name, so an
 * empty or null name still yields a path ending in the folder.
 */
using GameFramework.Localization;

namespace TeltaTix
{
    public static class AssetUtility
    {
        public static string GetConfigAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Configs/{0}.txt", assetName);
        }

        public static string GetDataTableAsset(string assetName)
        {
            return string.Format("Assets/GameMain/DataTables/{0}.txt", assetName);
        }

        public static string GetDictionaryAsset(string assetName)
        {
            // The language enum's name becomes a folder, so with English selected "Default" maps
            // to Assets/GameMain/Localization/English/Dictionaries/Default.xml.
            return string.Format("Assets/GameMain/Localization/{0}/Dictionaries/{1}.xml", GameEntry.Localization.Language.ToString(), assetName);
        }

        public static string GetFontAsset(string assetName)
        {
            // Traditional Chinese, Simplified Chinese, English and Korean all load their font from
            // the ChineseSimplified folder, so those four share one font file.
            if(GameEntry.Localization.Language.ToString()=="ChineseTraditional"
                || GameEntry.Localization.Language.ToString()== "ChineseSimplified"
                || GameEntry.Localization.Language.ToString() == "English"
                || GameEntry.Localization.Language.ToString() == "Korean")
            {
                return string.Format("Assets/GameMain/Localization/{0}/Fonts/{1}.otf", "ChineseSimplified", assetName);
            }
            else
            {
                // Any other language reads its own folder, for example Japanese gives
                // Assets/GameMain/Localization/Japanese/Fonts/Name.otf, so that folder must
                // contain a font with the same name.
                return string.Format("Assets/GameMain/Localization/{0}/Fonts/{1}.otf", GameEntry.Localization.Language.ToString(), assetName);

            }

        }

        public static string GetSceneAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Scenes/{0}.unity", assetName);
        }

        public static string GetMusicAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Music/{0}.mp3", assetName);
        }

        public static string GetSoundAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Sounds/{0}.wav", assetName);
        }

        public static string GetEntityAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Entities/{0}.prefab", assetName);
        }

        public static string GetUIFormAsset(string assetName)
        {
            return string.Format("Assets/GameMain/UI/UIForms/{0}.prefab", assetName);
        }
        public static string GetUIItemAsset(string assetName)
        {
            return string.Format("Assets/GameMain/UI/UIItems/{0}.prefab", assetName);
        }
        public static string GetGuideTipTexture(string assetName)
        {
            // The name is appended as given with no extension added, so the caller must include
            // one if the loader needs it; the same holds for the sprite, icon, map and role paths
            // below.
            return string.Format("Assets/GameMain/Textures/GuideTipImage/{0}", assetName);
        }

        public static string GetUISpriteAsset(string assetName)
        {
            return string.Format("Assets/GameMain/UI/UISprites/{0}", assetName);
        }
        public static string GetUIItemIconAsset(string assetName)
        {
            // Unlike most paths here, this has no Assets/GameMain prefix and is relative, as are
            // the skill, head icon and map sprite paths.
            return string.Format("Icons/ItemIcon/{0}", assetName);
        }
        public static string GetUISkillIconAsset(string assetName)
        {
            return string.Format("Icons/SkillIcon/{0}", assetName);
        }
        public static string GetUIHeadIconAsset(string assetName)
        {
            return string.Format("Icons/HeadIcon/{0}", assetName);
        }
        public static string GetUIMapSpriteAsset(string assetName)
        {
            return string.Format("BackGround/Map/{0}", assetName);
        }
        public static string GetUIRoleSpriteAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Textures/Role/{0}", assetName);
        }

        public static string GetUISoundAsset(string assetName)
        {
            return string.Format("Assets/GameMain/UI/UISounds/{0}.wav", assetName);
        }

        public static string GetEffectAsset(string assetName)
        {
            return string.Format("Assets/GameMain/ParticleEffect/{0}.prefab", assetName);
        }

        public static string GetArRefenceImageGroup(string assetName)
        {
            return string.Format("Assets/GameMain/UI/UnityARImageAnchor/{0}.asset", assetName);
        }
        public static string GetLuaTextAsset(string assetName)
        {
            return string.Format("Assets/GameMain/UI/UILua/{0}.txt", assetName);
        }
        public static string GetModelAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Entities/Model/{0}.prefab", assetName);
        }
        public static string GetActAsset(string assetName)
        {
            // Level prefabs and timeline playables share the LevelEditor folder and differ only in
            // extension, while level XML sits one folder deeper in LevelInfos.
            return string.Format("Assets/GameMain/LevelEditor/{0}.prefab", assetName);
        }
        public static string GetLevelXmlAsset(string assetName)
        {
            return string.Format("Assets/GameMain/LevelEditor/LevelInfos/{0}.xml", assetName);
        }
        public static string GetTimelineAsset(string assetName)
        {
            return string.Format("Assets/GameMain/LevelEditor/{0}.playable", assetName);
        }
    }

}

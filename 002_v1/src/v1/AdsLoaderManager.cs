/*
 * Chooses, builds and fills the per-level ad panel shown on the loader screen, using a setting
 * read from XML at Start. Start stores the instance, loads the setting and resolves the fallback
 * template. InitializeAds looks up the level's AdsLoader entry and resolves its template by
 * reading a public field of this component by name. It clones that template under the loader's
 * ContentGrp and writes localized header, title and body text from the matching AdsSetting.
 * InitNextPage reuses the entry and page index stored by InitializeAds to cycle multi-page
 * templates, so it only acts after InitializeAds has matched a multi-page level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine.UI;

namespace v1
{
    public class AdsLoaderManager : MonoBehaviour 
    {

        /// <summary>
        /// Set in Start to the instance that started last; other code reaches the manager through
        /// it.
        /// </summary>
        public static AdsLoaderManager inst;
        /// <summary>
        /// Loaded in Start; IsAdsNeeded and InitializeAds read it without checking for null.
        /// </summary>
        public AdsLoaderSetting setting;
        /// <summary>
        /// Public Transform fields are found by name through reflection, using adsLoaderName and
        /// defaultAdsName from the XML, so renaming one breaks any setting that refers to it;
        /// multi-page entries name an array field such as Tip.
        /// </summary>
        public Transform[] Tip;
        public Transform LostCubes;
        public Transform Offer;

        private Transform defaultAds;
        /// <summary>
        /// Entry matched by the last InitializeAds call that found its level; InitNextPage reads it
        /// to know which array to cycle.
        /// </summary>
        private AdsLoader currentAdsSetting;
        /// <summary>
        /// Index into the multi-page template array, set from pageNo and advanced by InitNextPage;
        /// it is also part of the key used to pick an AdsSetting.
        /// </summary>
        private int currentPage = 0;

        void Start()
        {
			StatusText.AddStatusText("AdsLoaderManager.Start");
            inst = this;
            Load();
            try
            {
                // GetField finds only public instance fields, so an unknown name yields null;
                // GetValue then throws and the catch falls back to LostCubes.
                defaultAds = GetType().GetField(setting.defaultAdsName).GetValue(this) as Transform;
            }
            catch(System.Exception) { defaultAds = LostCubes; }
        }

        public bool IsAdsNeeded(int levelId)
        {
            // Returns true unless the level is listed; with a list of [3, 7], level 7 gives false
            // and level 4 gives true.
            return !setting.skipAdsLoaderList.Exists(m => m == levelId);
        }

        public bool IsShowTipOfTheDay(int levelId)
        {
            bool result = false;
            // A level counts if any AdsLoader entry names it; with a null setting the result stays
            // false.
            if (setting != null && setting.adsLoaderList.Find(m => m.level == levelId) != null)
            {
                result = true;
            }
            return result;
        }

        public void InitializeAds(int levelId, Transform adsLoader, Button nextButton)
        {

            Transform adsTemplate = null;
            Transform newAds = null;
            // Find returns the first entry for this level, so later entries with the same level
            // are ignored.
            var adsSetting = setting.adsLoaderList.Find(m => m.level == levelId);

            if (adsSetting != null)
            {
                currentAdsSetting = adsSetting;
                try
                {
                    if (adsSetting.multiPage)
                    {
                        // A multi-page entry names an array field and starts at its pageNo, so
                        // pageNo 1 picks Tip[1].
                        Transform[] templates = GetType().GetField(adsSetting.adsLoaderName).GetValue(this) as Transform[];
                        currentPage = adsSetting.pageNo;
                        adsTemplate = templates[currentPage];
                    }
                    else
                    {
                        adsTemplate = GetType().GetField(adsSetting.adsLoaderName).GetValue(this) as Transform;
                    }
                }
                catch (System.Exception)
                {
                    // A missing field, a null array or a pageNo outside the array all land here
                    // and use the fallback template.
                    adsTemplate = defaultAds;
                }

                newAds = (Transform)Instantiate(adsTemplate, Vector3.zero, Quaternion.identity);
            }
            else
            {
                // Without an entry no clone is made, so the placement and text steps below are
                // skipped.
                adsTemplate = adsLoader;
            }

            if (newAds != null)
            {
                Transform buttonDownload = newAds.Find("ButtonDownload");

                if (buttonDownload != null)
                {
                    // The Download caption is only set when the template has a ButtonDownload
                    // child.
                    Localization.setLocalizeText(buttonDownload.Find("Anim").transform, "Text", Localization.res.Download.ToUpper(), false, -1);
                }

                // The clone is parented under ContentGrp and named "Ads" because InitNextPage
                // looks for it there to replace it. Its local position and scale are reset after
                // parenting so it sits at the group's origin at unit scale.
                newAds.parent = adsLoader.Find("ContentGrp").transform;
                newAds.transform.localPosition = Vector3.zero;
                newAds.transform.localScale = Vector3.one;
                newAds.name = "Ads";
            }

            if (adsSetting != null)
            {
                // Texts come from the AdsSetting with the same loader name and the current page
                // index; without such an entry the template keeps its own text.
                AdsSetting setting = this.setting.adsSettings.Find(m => m.adsLoaderName == adsSetting.adsLoaderName
                    && m.pageNo == currentPage);


                if (setting != null)
                {
                    // Each part is written only when its tag yields non-empty text, and all parts
                    // are uppercased; the header goes to the TopPlank child, and the title and
                    // body go to the clone's Text and Text2.
                    string header = XmlTaglocalization.GetLocalizationTextFromTag(setting.headerTag);
                    if (!string.IsNullOrEmpty(header))
                    {
                        Transform headerTextMesh = newAds.transform.Find ("TopPlank");
                        Localization.setLocalizeText(headerTextMesh, "Text", header.ToUpper(), false, -1);
                    }

                    string title = XmlTaglocalization.GetLocalizationTextFromTag(setting.titleTag);
                    if (!string.IsNullOrEmpty(title))
                    {
                        Localization.setLocalizeText(newAds.transform, "Text", title.ToUpper(), false, -1);
                    }

                    string body = XmlTaglocalization.GetLocalizationTextFromTag(setting.bodyTag);
                    if (!string.IsNullOrEmpty(body))
                    {
                        Localization.setLocalizeText(newAds.transform, "Text2", body.ToUpper(), false, -1);
                    }


                }
            }
        }

        /// <summary>
        /// Always returns null; its effect is to swap the panel to the next page. Without a prior
        /// multi-page InitializeAds it returns without changing anything.
        /// </summary>
        public Button InitNextPage(Transform adsLoader)
        {
            if (adsLoader == null)
            {
                return null;
            }

            Transform adsTemplate = null;

            try
            {
                if (currentAdsSetting != null && currentAdsSetting.multiPage)
                {
                    
                    Transform[] templates = GetType().GetField(currentAdsSetting.adsLoaderName).GetValue(this) as Transform[];
                    // The page index wraps round: with three templates, page 2 goes to 0 and page
                    // 0 goes to 1.
                    if (currentPage >= templates.Length - 1)
                    {
                        currentPage = 0;
                    }
                    else
                    {
                        currentPage++;
                    }                    
                    adsTemplate = templates[currentPage];
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception)
            {
                // A missing field or one that is not a Transform array ends here, and the shown
                // panel is left as it was.
                return null ;
            }            

            var contentGrp = adsLoader.Find("ContentGrp");

            if (contentGrp != null)
            {
                var currentAds = contentGrp.Find("Ads");

                if (currentAds != null)
                {
                    // Destroy only takes effect at the end of the frame, so for the rest of this
                    // frame the old and new "Ads" objects both exist.
                    Destroy(currentAds.gameObject);
                }

                var newAds = (Transform)Instantiate(adsTemplate, Vector3.zero, Quaternion.identity);                

                newAds.parent = adsLoader.Find("ContentGrp").transform;
                newAds.transform.localPosition = Vector3.zero;
                newAds.transform.localScale = Vector3.one;
                newAds.name = "Ads";

                // Looked up by the same key as in InitializeAds, using the page index just
                // advanced; with no match, the new page keeps its template text.
                AdsSetting setting = this.setting.adsSettings.Find(m => m.adsLoaderName == currentAdsSetting.adsLoaderName && m.pageNo == currentPage);

                if (setting == null)
                {
                    return null;
                }

                string header = XmlTaglocalization.GetLocalizationTextFromTag(setting.headerTag);
                if (!string.IsNullOrEmpty(header))
                {
                    // The text is set directly on the tk2dTextMesh components here, and Commit is
                    // needed for the new text to show.
                    tk2dTextMesh headerTextMesh = newAds.transform.Find("TopPlank").Find("Text").GetComponent<tk2dTextMesh>();
                    headerTextMesh.text =  header.ToUpper();
                    headerTextMesh.Commit();
                }

                string title = XmlTaglocalization.GetLocalizationTextFromTag(setting.titleTag);
                if (!string.IsNullOrEmpty(title))
                {
                    tk2dTextMesh titleTextMesh = newAds.transform.Find("Text").GetComponent<tk2dTextMesh>();
                    titleTextMesh.text = title.ToUpper();
                    titleTextMesh.Commit();
                }

                string body = XmlTaglocalization.GetLocalizationTextFromTag(setting.bodyTag);
                if (!string.IsNullOrEmpty(body))
                {
                    tk2dTextMesh bodyTextMesh = newAds.transform.Find("Text2").GetComponent<tk2dTextMesh>();
                    bodyTextMesh.text = body.ToUpper();
                    bodyTextMesh.Commit();
                }
            }

            return null;
        }

        public void Load()
        {
            // The user copy takes precedence over the bundled file. If both are empty, a default
            // setting is used, with LostCubes as the fallback and empty lists.
            var xml = XML.LoadUserXML("AdsLoaderSetting.xml");            
            if (xml==string.Empty)
            {
                xml = XML.LoadAppBundleXML("AdsLoaderSetting.xml");
                if (xml == string.Empty) { setting = new AdsLoaderSetting();return;}
            }
            // The type name passed here must match the namespace and class of AdsLoaderSetting.
            setting = XML.DeserializeObject(xml, "v1.AdsLoaderSetting") as AdsLoaderSetting;
        }

        public void Save()
        {
            // A null setting is saved as a fresh default; the file goes to user storage, which
            // Load reads before the bundled copy.
            var xml = setting!=null? XML.SerializeObject(setting, "v1.AdsLoaderSetting") : XML.SerializeObject(new AdsLoaderSetting(), "v1.AdsLoaderSetting");
            XML.CreateUserXML("AdsLoaderSetting.xml", xml);
        }
    }

    /// <summary>
    /// Root object of AdsLoaderSetting.xml.
    /// </summary>
    public class AdsLoaderSetting
    {
        /// <summary>
        /// Name of a public Transform field of AdsLoaderManager, used whenever a template cannot be
        /// resolved.
        /// </summary>
        public string defaultAdsName = "LostCubes";
        public List<AdsLoader> adsLoaderList = new List<AdsLoader>();
        /// <summary>
        /// Levels listed here make IsAdsNeeded return false.
        /// </summary>
        public List<int> skipAdsLoaderList = new List<int>();
        public List<AdsSetting> adsSettings = new List<AdsSetting>();

    }

    /// <summary>
    /// Maps a level to a template field and is stored as XML attributes. multiPage means the named
    /// field is a Transform array, and pageNo is the index to start from.
    /// </summary>
    public class AdsLoader
    {
        [XmlAttribute]
        public int level;
        [XmlAttribute]
        public string adsLoaderName;
        [XmlAttribute]
        public int pageNo;
        [XmlAttribute]
        public bool multiPage;
    }

    /// <summary>
    /// Text tags for one page of one template, keyed by adsLoaderName plus pageNo and matched
    /// against the manager's current page index.
    /// </summary>
    public class AdsSetting
    {
        [XmlAttribute]
        public string adsLoaderName;
        [XmlAttribute]
        public int pageNo;
        [XmlAttribute]
        public string headerTag;
        [XmlAttribute]
        public string titleTag;
        [XmlAttribute]
        public string bodyTag;
    }
}

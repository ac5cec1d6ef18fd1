/*
 * Describes chapter configuration in a shape XmlSerializer can read, with map and border level
 * fields stored as XML attributes and ChapterData collecting them into lists. It can also fill
 * itself with a fixed debug setup.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace v1
{
    public class MapLevel
    {
        [XmlAttribute("mapNo")]
        public int mapNo;
        [XmlAttribute("lastChapterNo")]
        public int lastChapterNo;
    }

    public class BorderLevel
    {
        [XmlAttribute("level")]
        public int level;
        [XmlAttribute("passportNeeded")]
        public bool passportNeeded;
        [XmlAttribute("requiredPassportNo")]
        public int requiredPassportNo;
        /// <summary>
        /// Stored as comma-separated text rather than a number, for example "100,80,60" in the
        /// debug setup.
        /// </summary>
        [XmlAttribute("lottoPercentage")]
        public string lottoPercentage;
        [XmlAttribute("lottoTime")]
        public string lottoTime;
    }

    public class ChapterData
    {
        public int levelCount;
        public List<BorderLevel> borderLevelList;
        public List<MapLevel> mapLevelList;
        public int CommingSoonLevel;

        /// <summary>
        /// Replaces borderLevelList with two entries, at levels 10 and 20, and leaves mapLevelList
        /// and CommingSoonLevel as they were.
        /// </summary>
        public void DebugGenerateDefault()
        {
            borderLevelList = new List<BorderLevel>();

            borderLevelList.Add(new BorderLevel()
            {
                level = 10,
                passportNeeded = false,
                requiredPassportNo = 0,
                lottoPercentage = "100,80,60",
                lottoTime = "7200,7200,7200"
            });

            borderLevelList.Add(new BorderLevel()
            {
                level = 20,
                passportNeeded = true,
                requiredPassportNo = 3,
                lottoPercentage = "100,80,60",
                lottoTime = "7200,7200,7200"
            });
        
            // Set to 20, the same as the highest border level added above.
            levelCount = 20;
        }
    }
}

using UnityEngine;

namespace v1
{
	/// <summary>
	/// The levels (StreamingAssets/Levels/Level&lt;id&gt;.xml) and the chapters they are grouped in
	/// (StreamingAssets/ChapterData.xml, or the built-in default): chapters end at the border
	/// levels, maps hold chapters up to their lastChapterNo.
	/// </summary>
	public static class LevelDataManager
	{
		private static ChapterData chapterData;

		/// <summary>
		/// The level of that id; null when there is no such level.
		/// </summary>
		public static LevelData GetLevelData(int id)
		{
			string xml = XML.LoadAppBundleXML("Levels/Level" + id + ".xml");
			if (string.IsNullOrEmpty(xml))
			{
				Debug.LogError("LevelDataManager: no level " + id);
				return null;
			}
			LevelData data = XML.DeserializeObject<LevelData>(xml);
			if (data != null)
			{
				data.id = id;
			}
			return data;
		}

		public static ChapterData Chapters
		{
			get
			{
				if (chapterData == null)
				{
					string xml = XML.LoadAppBundleXML("ChapterData.xml");
					if (!string.IsNullOrEmpty(xml))
					{
						chapterData = XML.DeserializeObject<ChapterData>(xml);
					}
					if (chapterData == null)
					{
						chapterData = new ChapterData();
						chapterData.DebugGenerateDefault();
					}
				}
				return chapterData;
			}
		}

		/// <summary>
		/// The border that closes the chapter the level is in (for a gate, 10000 + the chapter it
		/// closes, that chapter's border); null past the last border.
		/// </summary>
		public static BorderLevel GetChapterBorder(int level)
		{
			if (level > UserInfo.GATE_LEVEL_ID && level - UserInfo.GATE_LEVEL_ID <= Chapters.borderLevelList.Count)
			{
				return Chapters.borderLevelList[level - UserInfo.GATE_LEVEL_ID - 1];
			}
			foreach (BorderLevel border in Chapters.borderLevelList)
			{
				if (border.level >= level)
				{
					return border;
				}
			}
			return null;
		}

		/// <summary>
		/// 1 for the levels up to the first border, 2 up to the second, ...
		/// </summary>
		public static int GetCurrentChapterNo(int level)
		{
			int chapter = 1;
			foreach (BorderLevel border in Chapters.borderLevelList)
			{
				if (border.level < level)
				{
					chapter++;
				}
			}
			return chapter;
		}

		/// <summary>
		/// The map holding the level's chapter; 1 when no map list is set.
		/// </summary>
		public static int GetCurrentLevelMap(int level)
		{
			int chapter = GetCurrentChapterNo(level);
			if (Chapters.mapLevelList != null)
			{
				foreach (MapLevel map in Chapters.mapLevelList)
				{
					if (chapter <= map.lastChapterNo)
					{
						return map.mapNo;
					}
				}
			}
			return 1;
		}
	}
}

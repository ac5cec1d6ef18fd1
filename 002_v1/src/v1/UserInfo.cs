using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// The player's saved state: the level being played, gold, tickets (hearts) and their refill
	/// clock, the progress of every level (regular levels below 10000, chapter gates from 10001
	/// on, whose high score is the number of passports collected), the passport timer and the
	/// permanent charms and one-time flags. UserInfoManager saves it as XML through IOManager.
	/// </summary>
	[Serializable]
	public class UserInfo : IUserData
	{
		/// <summary>
		/// Ids from this one on are chapter gates, not regular levels.
		/// </summary>
		public const int GATE_LEVEL_ID = 10000;

		/// <summary>
		/// Passports a gate needs; a gate with this many is passed.
		/// </summary>
		public const int PASSPORTS_PER_GATE = 3;

		/// <summary>
		/// The progress of one level.
		/// </summary>
		[Serializable]
		public class LevelRecord
		{
			[XmlAttribute]
			public int id;

			[XmlAttribute]
			public bool unlocked;

			[XmlAttribute]
			public int highScore;

			[XmlAttribute]
			public int star;

			[XmlAttribute]
			public int playCount;
		}

		/// <summary>
		/// The level the player has chosen or is playing.
		/// </summary>
		public int levelId;

		/// <summary>
		/// The gold balance; changed through MainLoader.Instance.Wallet.
		/// </summary>
		public int gold;

		/// <summary>
		/// Tickets in stock, as last counted; Ticket counts the refills first.
		/// </summary>
		public int ticket;

		/// <summary>
		/// File time (DateTime.ToFileTime) from which the next ticket refill is counted. Callers
		/// stamp it when the first ticket of a full stock is spent.
		/// </summary>
		public long lastPlayTime;

		/// <summary>
		/// While active, a spent ticket is not taken.
		/// </summary>
		public UnlimitedHeartItem UnlimitedHeart = new UnlimitedHeartItem();

		public List<LevelRecord> levels = new List<LevelRecord>();

		/// <summary>
		/// Passports bought for the current gate.
		/// </summary>
		public int passport;

		/// <summary>
		/// File time at which the passport timer of the current gate started; 0 when none runs.
		/// </summary>
		public long startPassportTime;

		/// <summary>
		/// Permanent charm: more heart slots (GameConfig.MoreTicketSlots).
		/// </summary>
		public bool moreTicket;

		/// <summary>
		/// Permanent charm: freeze time.
		/// </summary>
		public bool freezeTime;

		public bool paintOne;

		public bool facebookLiked;

		/// <summary>
		/// True until the player has run out of hearts once.
		/// </summary>
		public bool isRanOutHeartFirstTime;

		/// <summary>
		/// Set when a level was won that unlocked the next one.
		/// </summary>
		public bool isPassLevel;

		/// <summary>
		/// Set when a level of the seasonal map was won that unlocked the next one.
		/// </summary>
		public bool isSeasonalPassLevel;

		public string installedDate;

		public string lastSupportTime;

		//=============================================
		// IUSERDATA
		//=============================================
		public void GenerateDefaultData()
		{
			levelId = 1;
			gold = GameConfig.inst.StartGold;
			ticket = GameConfig.inst.MaxTicket;
			lastPlayTime = DateTime.Now.ToFileTime();
			UnlimitedHeart = new UnlimitedHeartItem();
			levels = new List<LevelRecord>();
			SetLevelUnlocked(1, true);
			passport = 0;
			startPassportTime = 0;
			moreTicket = false;
			freezeTime = false;
			paintOne = false;
			facebookLiked = false;
			isRanOutHeartFirstTime = true;
			isPassLevel = false;
			isSeasonalPassLevel = false;
			installedDate = DateTime.Now.ToString("yyyy-MM-dd");
			lastSupportTime = string.Empty;
		}

		//=============================================
		// TICKETS
		//=============================================

		/// <summary>
		/// Tickets in stock after the refills due by now. While unlimited hearts last, the stock
		/// never reads empty and spending one takes nothing.
		/// </summary>
		[XmlIgnore]
		public int Ticket
		{
			get
			{
				UpdateTicket();
				return UnlimitedHeart.IsActive ? Math.Max(ticket, 1) : ticket;
			}
			set
			{
				if (value < ticket && UnlimitedHeart.IsActive)
				{
					return;
				}
				ticket = Math.Max(0, value);
			}
		}

		private int MaxTicket()
		{
			return GameConfig.inst.MaxTicket + (moreTicket ? GameConfig.inst.MoreTicketSlots : 0);
		}

		public bool IsTicketFull()
		{
			return ticket >= MaxTicket();
		}

		/// <summary>
		/// Adds one ticket for each refill period passed since lastPlayTime, up to the maximum,
		/// and moves lastPlayTime on by the periods counted.
		/// </summary>
		public void UpdateTicket()
		{
			if (IsTicketFull())
			{
				return;
			}
			long period = TimeSpan.FromSeconds(GameConfig.inst.TicketRefillSeconds).Ticks;
			long elapsed = DateTime.Now.ToFileTime() - lastPlayTime;
			if (period <= 0 || elapsed < period)
			{
				return;
			}
			long refills = elapsed / period;
			int missing = MaxTicket() - ticket;
			if (refills >= missing)
			{
				ticket = MaxTicket();
				lastPlayTime = DateTime.Now.ToFileTime();
			}
			else
			{
				ticket += (int)refills;
				lastPlayTime += refills * period;
			}
		}

		/// <summary>
		/// Adds tickets given as a reward; they may go above the maximum.
		/// </summary>
		public void AddTicket(int count)
		{
			ticket += count;
		}

		/// <summary>
		/// Gives back one ticket (the one a won level took), up to the maximum when capped.
		/// </summary>
		public void AddTicket(bool capped)
		{
			if (capped && IsTicketFull())
			{
				return;
			}
			ticket++;
		}

		public void SetMoreTicket(bool value)
		{
			moreTicket = value;
		}

		//=============================================
		// LEVELS
		//=============================================

		private LevelRecord GetRecord(int id, bool create)
		{
			LevelRecord record = levels.Find(l => l.id == id);
			if (record == null && create)
			{
				record = new LevelRecord { id = id };
				levels.Add(record);
			}
			return record;
		}

		public bool GetLevelUnlocked(int id)
		{
			LevelRecord record = GetRecord(id, false);
			return record != null && record.unlocked;
		}

		public void SetLevelUnlocked(int id, bool unlocked)
		{
			GetRecord(id, true).unlocked = unlocked;
		}

		/// <summary>
		/// The furthest unlocked level. A gate counts as the furthest point while it is unlocked,
		/// unless excludeGate; with skipPassedGates a gate that has all its passports no longer
		/// counts, so past a gate the answer is the regular level after it.
		/// </summary>
		public int GetLastUnlockedLevel(bool skipPassedGates = true, bool excludeGate = false)
		{
			int lastLevel = 1;
			int lastGate = 0;
			foreach (LevelRecord record in levels)
			{
				if (!record.unlocked)
				{
					continue;
				}
				if (record.id < GATE_LEVEL_ID)
				{
					lastLevel = Math.Max(lastLevel, record.id);
				}
				else if (!(skipPassedGates && record.highScore >= PASSPORTS_PER_GATE))
				{
					lastGate = Math.Max(lastGate, record.id);
				}
			}
			return (!excludeGate && lastGate > 0) ? lastGate : lastLevel;
		}

		public int GetLevelHighScore(int id)
		{
			LevelRecord record = GetRecord(id, false);
			return record == null ? 0 : record.highScore;
		}

		/// <summary>
		/// Keeps the score when it beats the stored one, with its stars when the level is the one
		/// being played; true for a new high score.
		/// </summary>
		public bool SetLevelHiscore(int id, int score)
		{
			LevelRecord record = GetRecord(id, true);
			if (score <= record.highScore)
			{
				return false;
			}
			record.highScore = score;
			if (Main.inst != null && Main.inst.currentLevelData != null && Main.inst.currentLevelData.id == id)
			{
				record.star = Math.Max(record.star, CountStars(Main.inst.currentLevelData, score));
			}
			return true;
		}

		public int GetLevelStar(int id)
		{
			LevelRecord record = GetRecord(id, false);
			return record == null ? 0 : record.star;
		}

		public int GetLevelStar(LevelData levelData)
		{
			return Math.Max(GetLevelStar(levelData.id), CountStars(levelData, GetLevelHighScore(levelData.id)));
		}

		/// <summary>
		/// The stars a score earns on a level: one per score target reached.
		/// </summary>
		internal static int CountStars(LevelData levelData, int score)
		{
			int stars = 0;
			foreach (int target in levelData.scoreTarget)
			{
				if (score > 0 && score >= target)
				{
					stars++;
				}
			}
			return stars;
		}

		public void InscreaseLevelPlayCount(int id)
		{
			GetRecord(id, true).playCount++;
		}

		/// <summary>
		/// The sum of the high scores of the regular levels (the leaderboard score).
		/// </summary>
		public int GetTotalLevelHighscores()
		{
			int total = 0;
			foreach (LevelRecord record in levels)
			{
				if (record.id < GATE_LEVEL_ID)
				{
					total += record.highScore;
				}
			}
			return total;
		}

		//=============================================
		// PASSPORTS
		//=============================================

		/// <summary>
		/// Time left on the passport timer; zero when none runs or it has run out.
		/// </summary>
		public TimeSpan GetPassportTime()
		{
			if (startPassportTime == 0)
			{
				return TimeSpan.Zero;
			}
			DateTime end = DateTime.FromFileTime(startPassportTime).AddSeconds(GameConfig.inst.PassportTime);
			TimeSpan left = end - DateTime.Now;
			return left > TimeSpan.Zero ? left : TimeSpan.Zero;
		}
	}
}

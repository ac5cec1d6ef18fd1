/*
 * Holds the game's user-facing English text as public string fields with inline initial values,
 * plus four parallel string arrays of story dialogue. The class has no logic: callers create an
 * instance and read fields directly, and some strings carry composite-format items such as {0} for
 * String.Format while others carry bracketed tokens like [Level] that need a plain text replace.
 * Field initializers run on every construction, so each new instance starts with these English
 * defaults. No field is const or readonly, so any code holding an instance can overwrite a string,
 * and that change affects only that instance.
 */
namespace v1
{
	using System;
	
	/// <summary>
	/// Every member is a plain public instance field, not a property, so reads and writes go
	/// straight to storage with no validation. Several fields hold identical text under different
	/// names, for example ShopTitle and BeachShop, or FreezeTimeText and ShopFreezeTimeDesc.
	/// Editing one never updates the other, so a wording change has to be repeated in each copy.
	/// </summary>
	public class LocalizationResources
	{
		/// <summary>
		/// Objective briefings, one per objective kind: sand, bring-down, move-score, time-score,
		/// order and chain-link. Each has a matching Fail* text further down. Only
		/// InfoMoveScoreBriefing contains a format item; the rest are fixed sentences.
		/// </summary>
		public string InfoSandBriefing = "Clear all the sand!";
		public string InfoBringDownBriefing = "Make all the items fall!";
		/// <summary>
		/// Composite format string with a single {0} item. For example,
		/// String.Format(InfoMoveScoreBriefing, 5000) yields "Reach a score of 5000!". Showing it
		/// without formatting leaves "{0}" visible, and calling String.Format with no argument
		/// throws FormatException because item 0 has no matching value.
		/// </summary>
		public string InfoMoveScoreBriefing = "Reach a score of {0}!";
		public string InfoTimeScoreBriefing = "Finish the objective in the limited time";
		public string InfoOrderBriefing = "Collect the ordered items!";
		public string InfoChainLinkBriefing = "Connect all chain links.";
		/// <summary>
		/// The win and lose debriefings are complete sentences with no placeholders. The \' escape
		/// in DebriefingLose is an ordinary apostrophe in a regular C# literal, so the stored text
		/// is "didn't".
		/// </summary>
		public string DebriefingWin = "You did it! Well done!";
		public string DebriefingLose = "Too bad! You didn\'t reach the goal.";
		public string Level = "Level";
		public string GateLevel = "Gate Level";
		public string Target = "Target";
		public string BeachShop = "Beach Shop";
		public string Mail = "Mail";
		public string SelectBoosters = "Select Boosters";
		public string Play = "Play";
		public string Next = "Next";
		public string Retry = "Retry";
		public string Continue = "Continue";
		public string Loading = "Loading";
		/// <summary>
		/// The field name's casing (PLayOn) is part of its identifier. Any code that reads it must
		/// use exactly this spelling, because C# member names are case-sensitive.
		/// </summary>
		public string PLayOn = "Keep playing";
		public string EndGame = "End Game";
		public string GiveUp = "Give Up";
		public string OK = "OK";
		public string RewardButton = "Cool!";
		public string Accept = "Accept";
		public string Connect = "Connect";
		public string Download = "Download";
		public string AskFriends = "Ask Friends";
		public string LogOut = "Log Out";
		public string HowToPlay = "Play Like This";
		public string Hiscores = "High Scores";
		public string Score = "Score";
		public string Move = "Moves";
		public string TimeRemain = "Time";
		public string NoPossibleMove = "No More Combinations";
		public string UnlockNow = "Unlock Now!";
		public string First = "First";
		public string Me = "Me";
		/// <summary>
		/// The heart-full notification and the follow-up reminders come in pairs: a Body text and
		/// an Action label. Every Action label here has the same value, "Play", yet each is a
		/// separate field, so changing the button text for one reminder leaves the others
		/// unchanged.
		/// </summary>
		public string HeartLocalNotificationAlertBody = "Your hearts are full! Let\'s juice!";
		public string HeartLocalNotificationAlertAction = "Play";
		/// <summary>
		/// Reminder texts keyed by elapsed time in the field name: 24 hours, then 3, 7, 14, 21, 30,
		/// 60 and 90 days. None carries a format item, so the interval appears only in the field
		/// name, never in the displayed text.
		/// </summary>
		public string LocalNotification24HRBody = "All these hearts means it\'s time to squeeze some juice!";
		public string LocalNotification24HRAction = "Play";
		public string LocalNotification3DaysBody = "Stuck? Ask your friends for a heart!";
		public string LocalNotification3DaysAction = "Play";
		public string LocalNotification7DaysBody = "Juicing is part of a healthy lifestyle! Squeeze those cubes now!";
		public string LocalNotification7DaysAction = "Play";
		public string LocalNotification14DaysBody = "Did you know the best juice comes from cubes? Let\'s get it!";
		public string LocalNotification14DaysAction = "Play";
		public string LocalNotification21DaysBody = "Thirsty? It\'s been a long time since your last glass of juice!";
		public string LocalNotification21DaysAction = "Play";
		public string LocalNotification30DaysBody = "Juicy Fact: Juice Cubes get lonely if you don\'t make enough juice!";
		public string LocalNotification30DaysAction = "Play";
		public string LocalNotification60DaysBody = "Your blender\'s getting dusty! Come back and make some juice!";
		public string LocalNotification60DaysAction = "Play";
		public string LocalNotification90DaysBody = "Juice Cubes just got some amazing new features! Update and play now!";
		public string LocalNotification90DaysAction = "Play";
		public string Sand = "Sand";
		/// <summary>
		/// Three titles for the options panel depending on where it opens: a generic one, one for
		/// the welcome screen and one for the in-level screen. The two Quit labels below split the
		/// same way between map and level.
		/// </summary>
		public string OptionTitle = "Options";
		public string OptionTitleOnWelcomeScreen = "Settings";
		public string OptionTitleOnMGS = "Pause";
		public string OptionMusic = "Music";
		public string OptionSound = "Sound Effects";
		public string OptionHowToPlay = "How To Play";
		public string OptionMore = "More Options";
		public string OptionQuitOnLevelSelect = "Leave Map";
		public string OptionQuitOnMGS = "Quit Level";
		public string OptionOn = "On";
		public string OptionOff = "Off";
		/// <summary>
		/// Short fail reasons, each naming one way a level ends: quit, time, moves, bomb and no
		/// combinations left. FailProgress and YouFailed are headings rather than reasons.
		/// FailBombDetail further down gives a longer variant of the bomb case.
		/// </summary>
		public string FailQuit = "You pressed Quit!";
		public string FailTime = "You ran out of time!";
		public string FailMove = "You ran out of moves!";
		public string FailBomb = "A bomb exploded!";
		public string FailShuffle = "No more combinations possible!";
		public string FailProgress = "Level Progress";
		public string YouFailed = "You Failed";
		/// <summary>
		/// Objective-specific failure lines. Each mirrors an Info*Briefing field above, for example
		/// FailSand for InfoSandBriefing. FailMoveScore has no {0} item, so the target score cannot
		/// be inserted into it with String.Format.
		/// </summary>
		public string FailSand = "You did not clear all the sand!";
		public string FailBringDown = "You did not make all the items fall!";
		public string FailMoveScore = "You did not hit the target score!";
		public string FailTimeScore = "You did not hit the target score in time!";
		public string FailOrder = "You did not complete the order!";
		public string FailChainLink = "You did not connect all chain links.";
		public string NoMoreTicketTitle = "Get More Hearts!";
		public string NoMoreTicketBuy = "Buy a full refill now!";
		public string FullText = "FULL";
		public string NoMoreTicketWaitingTime = "Waiting Time";
		public string NoMoreTicketAskFriends = "Ask friends for more?";
		public string GetMoreGoldTitle = "Store";
		public string GetMoreGoldCoins = "Gold Bars";
		/// <summary>
		/// The literal percent sign is ordinary text in a .NET composite format string, so
		/// String.Format(GetMoreGoldSave, 25) gives "GET 25% MORE". Only the braces are special. A
		/// literal brace would have to be written as {{ or }}.
		/// </summary>
		public string GetMoreGoldSave = "GET {0}% MORE";
		public string YourBalance = "Your Balance";
		public string AskPassportTitle = "Explore Map";
		/// <summary>
		/// The number of friends (3) is written into the sentence itself rather than passed as a
		/// format item. AskPassportDescOld repeats the same count. Any change to that count has to
		/// be edited in both strings by hand.
		/// </summary>
		public string AskPassportDesc = "Ask 3 friends or search for map pieces to unlock the next island!";
		public string AskPassportAskBtn = "Ask Friends";
		public string ShopTitle = "Beach Shop";
		public string ShopLife = "Life Flurry";
		/// <summary>
		/// The heart limits "5 to 8" are fixed text. MoreHeartSlotsText states the 8 again
		/// independently, so these descriptions do not follow any value computed elsewhere.
		/// </summary>
		public string ShopLifeDesc = "Increases your maximum heart limit from 5 to 8!";
		public string ShopFreezeTime = "Freeze Time";
		public string ShopFreezeTimeDesc = "Freeze time while you think about your moves on ALL time limit stages. This is yours forever!";
		public string ShopPaintOne = "Paint One Fruit";
		public string UnlockBoosterTitle = "Locked!";
		/// <summary>
		/// Takes the unlocking level number as {0}. For example, String.Format(UnlockBoosterBody,
		/// 12) produces "Finish Level 12 to unlock this Booster!".
		/// </summary>
		public string UnlockBoosterBody = "Finish Level {0} to unlock this Booster!";
		public string OwnCharmMessage = "You own this charm.";
		public string MessagesTitle = "Messages";
		/// <summary>
		/// The {0} item is the message count, and "Message(s)" covers both singular and plural.
		/// With 1 it reads "You Got 1 Message(s)."; nothing in the string switches the wording by
		/// count.
		/// </summary>
		public string MessagesDetail = "You Got {0} Message(s).";
		public string MessagesCheckAll = "Check All";
		/// <summary>
		/// The Ask* and Send* lines begin with a lowercase verb or a capitalised verb and have no
		/// subject, so on their own they are sentence fragments. There is no leading space, so any
		/// text joined in front needs its own separator. SendMoreMove and SendPassport also carry a
		/// {0} item.
		/// </summary>
		public string AskMoreMove = "is asking for an extra move!";
		public string AskTicket = "is asking you to send a heart!";
		public string AskPassport = "Needs Help To Unlock The Next Island!";
		public string SendMoreMove = "Sends Extra Move For Level {0}!";
		public string SendTicket = "Gave You A Heart!";
		public string SendPassport = "Gave You A Map For {0}!";
		public string AskTicketRequestTitle = "These friends can help you out!";
		public string AskPassportRequestTitle = "These friends can help you out!";
		public string SendTicketRequestTitle = "You\'re giving a heart to a friend! How nice!";
		public string SendPassportRequestTitle = "Map request!";
		public string Languages = "Languages";
		/// <summary>
		/// Booster titles and descriptions come as Title/Text pairs that share a prefix. For
		/// example, TenMoreSecondTitle pairs with TenMoreSecondText and FiveMoreMoveTitle with
		/// FiveMoreMoveText. The shown text for the time booster says 60 seconds while the field
		/// name keeps its own wording; only the string value is displayed.
		/// </summary>
		public string TenMoreSecondTitle = "+60 SECONDS";
		public string StartWithVHBoomTitle = "START WITH DYNAMITE";
		public string FreezeTimeTitle = "Freeze Time";
		public string FiveMoreMoveTitle = "+5 MOVES";
		public string StartWithColorBoomTitle = "Multi-Fruit Bomb";
		public string ShuffleGameBoardTitle = "SHAKE";
		public string SwitchTwoFruitsTitle = "SWITCH TWO FRUITS";
		public string RemoveOneFruitTitle = "SLICE A FRUIT";
		public string FreezeSandCastleTitle = "FREEZE SAND CASTLE";
		public string DestroyCastleTitle = "OBSTACLE DESTROYER";
		public string MoreHeartSlotsTitle = "Life Flurry";
		public string TenMoreSecondText = "Add 60 seconds.";
		public string StartWithVHBoomText = "Get more bang for your buck and start the next game with TWO Dynamites!";
		public string FreezeTimeText = "Freeze time while you think about your moves on ALL time limit stages. This is yours forever!";
		public string FiveMoreMoveText = "Make your life easier with 5 extra moves!";
		public string StartWithColorBoomText = "Getting tricky? Add one Multi-Fruit bomb to the mix and blast your way to success!";
		public string ShuffleGameBoardText = "Got stuck? Shuffle the board!";
		public string SwitchTwoFruitsText = "Switch the current positions of two fruits.";
		public string RemoveOneFruitText = "Remove a single fruit of your choice by selecting it.";
		public string FreezeSandCastleText = "Deactivate all sandcastles and stop them in their tracks!";
		public string DestroyCastleText = "Destroy all of one type of obstacle on the board.";
		public string MoreHeartSlotsText = "Increase your heart total to 8!";
		/// <summary>
		/// Ends with "the" and no trailing space or item name, so it reads as a full sentence only
		/// when a charm name is appended after a separator.
		/// </summary>
		public string CongratsBuyCharmText = "Congratulations! You now own the";
		/// <summary>
		/// Tutorial prompts are named by level and step, such as Tutorial1_2 for level 1, step 2.
		/// Numbering has gaps (no Tutorial1_1, nothing between 6_3 and 11_3), so code cannot loop
		/// over a continuous range of names.
		/// </summary>
		public string Tutorial1_2 = "Let\'s play Juice Cubes! Connect 3 cubes!";
		public string Tutorial1_3 = "Good work! Now try to connect 3 bananas!";
		public string Tutorial1_4 = "Nice! Now finish the level by slicing more fruit!";
		public string Tutorial2_1 = "Let\'s make dynamite! Combine 4 fruits!";
		public string Tutorial2_3 = "Slice through the dynamite to detonate it!";
		public string Tutorial2_4 = "Earn at least one star to pass a level by slicing as many cubes as you can!";
		public string Tutorial2_5 = "Finish the objectives before you run out of moves!";
		public string Tutorial3_1 = "Combine two bombs for a bigger boom!";
		public string Tutorial3_2 = "Try other combinations for different effects!";
		public string Tutorial6_1 = "Clear all the sand tiles!";
		public string Tutorial6_2 = "Cut through the fruits to remove the sand under them!";
		public string Tutorial6_3 = "Nine sand tiles left! Clear them all!";
		public string Tutorial11_3 = "Get the buckets to the bottom by slicing through the fruit cubes beneath them!";
		public string Tutorial20 = "Reach the target score before the timer runs out!";
		/// <summary>
		/// Purchase outcome texts come as header/detail pairs: cancelled, no connection and pending
		/// claim. The failure and restricted-device pairs further down follow the same
		/// Text/DetailText pattern.
		/// </summary>
		public string PurchaseCancelText = "Purchase Cancelled";
		public string PurchaseCancelDetail = "No money was taken from your account.";
		public string NoConnectText = "Unable to Connect";
		public string NoConnectDetailText = "Please check your internet connection and try again.";
		public string PendingPurchaseHeader = "Claim Purchase";
		public string PendingPurchaseBody = "You already purchased a product that was not yet claimed. It will be added to your account automatically.";
		/// <summary>
		/// Two separate prompt sets, review and fan page, each with header, content, OK and cancel
		/// labels. Both cancel buttons read "Later" but are distinct fields.
		/// </summary>
		public string ReviewPopupHeader = "Love Playing Juice Cubes?";
		public string ReviewPopupContent = "Please support us and write a 5 Star review!";
		public string ReviewPopupOkButton = "Review";
		public string ReviewPopupCancelButton = "Later";
		public string FanpagePopupHeader = "Like playing Juice Cubes?";
		public string FanpagePopupContent = "Become a Juice Cubes fan and join the community. Click the Like button on our page to receive all the latest updates and news.";
		public string FanpagePopupOkButton = "Join";
		public string FanpagePopupCancelButton = "Later";
		public string ComingSoonTitle = "Coming Soon!";
		public string ComingSoonBody = "In the meantime, connect with us on Facebook and get all the latest news first!";
		public string FollowUsText = "FOLLOW US";
		public string FlyForthText = "Travel to the next adventure?";
		public string FlyBackText = "Revisit a past adventure?";
		public string BoosterUnlockedTitle = "Booster Unlocked";
		public string ShuffleGameBoardTitleText = "Fruit Shuffler";
		public string SwitchTwoFruitsTitleText = "Fruit Portal";
		public string RemoveOneFruitTitleText = "Fruit Slasher";
		public string DestroyCastleTitleText = "Obstacle Blaster";
		public string How2PlayTitle = "How to Play";
		/// <summary>
		/// How-to-play pages. Pages 2 to 4 each split one instruction into five pieces: a lead
		/// sentence, "End your line in a", a move name, "to get the" and a result name. Joined in
		/// order with spaces, page 4 reads "...End your line in a Diagonal move to get the 3 x 3
		/// bomb".
		/// </summary>
		public string How2Play_Page1_Text1 = "Touch a fruit cube and connect them to other cubes of the same color.";
		public string How2Play_Page2_Text1 = "Draw a line through 4 fruit cubes of the same color to create dynamite!";
		/// <summary>
		/// Pieces such as this have no trailing space or punctuation. Concatenating without a
		/// separator gives run-together words like "End your line in aHorizontal Move".
		/// </summary>
		public string How2Play_Page2_Text2 = "End your line in a";
		public string How2Play_Page2_Text3 = "Horizontal Move";
		public string How2Play_Page2_Text4 = "To get the";
		public string How2Play_Page2_Text5 = "Horizontal Dynamite";
		public string How2Play_Page3_Text1 = "Draw a line through 4 fruit cubes of the same color to create dynamite!";
		public string How2Play_Page3_Text2 = "End your line in a";
		public string How2Play_Page3_Text3 = "Vertical Move";
		public string How2Play_Page3_Text4 = "to get the";
		public string How2Play_Page3_Text5 = "Verticle Dynamite";
		public string How2Play_Page4_Text1 = "Draw a line through 4 fruit cubes of the same color to create a special bomb!";
		public string How2Play_Page4_Text2 = "End your line in a";
		public string How2Play_Page4_Text3 = "Diagonal move";
		public string How2Play_Page4_Text4 = "to get the";
		public string How2Play_Page4_Text5 = "3 x 3 bomb";
		/// <summary>
		/// Page 5 is split into two pieces: the sentence ending with "create the" and the bomb name
		/// in How2Play_Page5_Text2. It reads correctly only when the two are shown together in this
		/// order.
		/// </summary>
		public string How2Play_Page5_Text1 = "Draw a line through 8 fruit cubes of the same color to create the";
		public string How2Play_Page5_Text2 = "Multi-Fruit Bomb!";
		/// <summary>
		/// Page 6 is a two-part all-caps line. Text1 has no trailing space, so the second part must
		/// be separated when the two are joined.
		/// </summary>
		public string How2Play_Page6_Text1 = "COMBINE EACH BOMB WITH OTHERS FOR";
		public string How2Play_Page6_Text2 = "EXTRA EXPLOSIONS!";
		/// <summary>
		/// Four parallel arrays, each with 37 entries, indexed by story. Index i of Story_TitleA
		/// and Story_TextA is a character's request, and index i of Story_TitleB and Story_TextB is
		/// the matching resolution. For example, index 0 is the sun-heat request and "Fun in the
		/// Sun!". Valid indices are 0 to 36; any other index throws IndexOutOfRangeException.
		/// </summary>
		public string[] Story_TitleA = new string[]{"I need refreshment to beat the heat!", "I need ruberries! I think!", "We can\'t mix our own drinks!", "Arr! Make us orange grog!", "So itchy... Need shampoo! Please!", "I\'m going bananas!", "I need coconut fuel!", "I\'m starving!!!", "Get BBQ sauce for the party!", "Make an invisibility potion for the witches!", "Find mushrooms for the fairies!", "Help our love grow!", "Dieters in dire need of grapefruit!", "Rustle up some snake food!", "Make dragon toothpaste!", "Water the Tree of Life!", "Cure the Colossus!", "Paint the temple!", "Bake a birthday cake!", "Jelly Jam", "Treasure Trove", "Naga Spa", "Golem Saga", "When life gives you lemons...", "Whaling Time", "Fruity Freeze", "Cream Dreams", "Fencing Fortitude", "Mammoth Problem", "The Cube Club", "Whale Tale", "Fruit Hunter", "Anaconda Ate Too Much", "Tribesmen on a Detox", "Stone Giant is Sad", "Ticking Trouble", "Mr. Lava Lovah"};
		/// <summary>
		/// Request texts aligned by index with Story_TitleA. Inserting or removing one entry in
		/// only this array shifts every later story out of step with the other three arrays.
		/// </summary>
		public string[] Story_TextA = new string[]{"Ow! This sun is blazing! Please juice some cubes for me before I turn into a pink puddle of octo-goo!", "Why hello! Er, have we met? My mind\'s a mess - I can\'t even remember my own name! Anyway, I\'m looking for some ruby berries... Ruberries! At least, I think I am...", "Hey there! We\'re having a house-warming for our friend, but we can\'t mix our own drinks; no thumbs, you see. Give us a hand, would you?", "AHOY! WE BE SAILIN\' AND FIGHTIN\' THE SEVEN SEAS IN SEARCH O\' TREASURE! I\'M SURE IT\'S \'ROUND HERE SOMEWHAR, BUT WE NEED MIGHTY GROG TO FIND IT! HELP US REFILL OUR ORANGEY TREAT!", "Forgive me all this twitching! It\'s my scalp - I can\'t stop itching. There\'s but one thing I need from you; go now, hurry, and bring shampoo! PLEASE! RHYMING AND ITCHING AIN\'T EASY!", "My darling daughter\'s birthday is today and a seahorse would be a perfect gift. All I need is bait; as everyone knows, seahorses LOVE the smell of bananas. Be a dear and get some for me?", "I\'m off to explore the majesty of the seas... and find THE WHITE WHALE! AHAHAA! ...problem is, I\'m all out of coconut fuel! Can you brew a tank for me?", "Please... *gasp* ...HELP! I\'ve been stranded for months. I need food. Badly. Would a Chocolate Banana Smoothie with whipped cream, caramel syrup, and sprinkles be too much to ask?", "Well, aren\'t you delish? Got a moment? We\'re hosting a dinner party, toasting some friends, serving our fellow man... that sort of thing. All that\'s missing is a little BBQ sauce! Can you meat our needs?", "Hello, my pretty! We\'re the Sisters Grimm. Can you save us from the children? They\'ve been pushing witches into ovens, dropping houses on us... it\'s horrible! We need a nice invisibility potion!", "Twinkle, twinkle, little shroom, I wish to eat you very soon. A fairy stew you have to try, but these shrooms are hard to buy! Can you find some, very fast? I don\'t know how long I can last!", "I\'m soooo saaad! The love of my life is near at hand, but there\'s no spark! Help me make a potion of romance and let our love blossom!", "Hey, friend! We used to be alpha predators! We\'d pig out and wolf down our meals... but since we started this diet, we\'re only allowed to nibble. Ever hear of the grapefruit diet? Could you help us find some?", "I\'m ssso sssorry, my petsss! I will feed you sssoon. Ssstranger, can you go find me sssome food for my sssnakes?", "Hello! I\'m the temple dragon! Now, a dragon\'s only as good as its teeth and, well... I lost my dental plan when corporate made its cutbacks. You couldn\'t make some toothpaste for me, could you?", "Hello, my forest friend! The Spirit of the Fair Forest desires Willow Water. It\'s for the Tree of Life, you see. Sounds important, right? Well, that\'s \'cause it is.", "I have a serious case of thorny nettles growing in my side, and I need some mighty weed killer to get rid of them. Can you make me the mightiest yet?", "Oh! You there! I\'m looking for a hero in need of a quest! Here it is: I\'m offering safe passage through my land to the person who... helps me paint my temple! Great quest, right?", "I\'m a busy mother, and with all that rushing \'round, I forgot Billy\'s birthday cake. I\'m in a real pinch - can you help a mom in need and find us a fine fruit cake?", "Hello there! We\'re the official island swimming team, but just look at us - our team colors are fading! Can you make us a strawberry dye so we can compete?", "Ugh! I\'ve been looking for my treasure ALL DAY! I\'m getting thirsty, but I can\'t give up! Can you make an inspirational, glittery gold smoothie for me?", "Ooh, hey you! We were reading our magazines and decided we need a spa treatment! Got a mud wrap handy? They say it\'s great for your pores! Ooh, and we can gossip about fashion! Eee!", "Hey! Zzt! Can you - zzt! - help me? I need - zzt! - oil to fix myself. I can\'t do anything until I get- ZZT!", "Welcome, traveler! We are the mermen of Atlantis, on a most noble quest - you see, we\'re starting a lemonade stand to raise money to visit the mermaids. Will you help us?", "I havvve a t-t-terrible cold. C-c-c-can you p-p-p-please help me? I n-n-n-need a w-w-warm glass of Vitamin Sea!", "Ice to meetcha! My friends are giving me the cold shoulder since I dropped our dessert. Be cool, everyone! Just chill out while our pal makes us another fruit ice cream!", "Allo, my traveling friend! I\'m a hunter, and it\'s been a long day - the best hunters stand on tiptoes, and now my feet are on fire! Can you craft a cream to cool them down?", "Oh, no! I forgot my kids\' lunch at home! They need to get to their fencing lesson, and they always need an energizing fruit salad afterward. Would you be a dear and make one? ", "My little one is such a picky eater, and so full of energy! I can\'t get him to sit down for dinner! Can you grind us a grass smoothie? He\'s sure to come running when he sees it!", "The night is young and the club is calling... but we need to make sure we can dance \'til morning! A mega mix for our energy drinks would hit the spot - maybe some strawberry juice?", "Urp! So full... but I can\'t stop eating now! We\'re entering the biggest whale challenge and need to get as fat as possible. Can you mix us a high-calorie smoothie?", "One can play fruit-hunter, but one cannot be best in the jungle without beating me! Fruit-hunting is a game that toucan play. You want to play? Very good. Prepare to lose!", "Wanna hear a sssordid ssstory? Beansss make your tummy blow up! I ate a shipload! My friends laughed hissstrerically. Help get me a fizzy fruit soda cure?", "Our friend here? He\'s in a coma. What do vegetarian cannibals eat? Vegetables, of course! We\'re on a juice cleanse, though. Find us fruit and consider yourself invited for dinner!", "Me is sad. Me wanna hug everyone, but me hugs hurt. Everyone runs! Me dunno what to do, me is petrified. You think me should practice hugging fruits? Okay, me will try.", "Heard about the crocodile who swallowed a ticking clock? He\'d have surgery, but it\'s very time-consuming! Funny, if it weren\'t me! Eating fruit pulp will muffle the noise? Get me some?", "They call me Mr. Boombastic because I\'m the best lava in town! Is it hot in here, or is it just me? I need more fruit trees around, though. Losing my mojo lately. Find me seeds?"};
		/// <summary>
		/// Resolution titles aligned with Story_TitleA. Entry 29, "Club Clique ", keeps a trailing
		/// space, which is part of the string and counts in its length or any comparison.
		/// </summary>
		public string[] Story_TitleB = new string[]{"Fun in the Sun!", "Berry Good!", "Social Mixer!", "Feeling Groggy!", "An Itch in Time!", "Seahorse Course!", "Whale of a Time!", "A Soothing Smoothie!", "Meat and Greet!", "Which Witch?!", "Fairy Enough!", "Barking Mad!", "Drastic Diets!", "Sat-hiss-fied!", "Draconic Dental Plan!", "Watering Win!", "You Groomed the Giant!", "Pyramid Painter!", "Party Favorite!", "Dying for a Challenge!", "Diving Delights", "Naga Vogue", "Oil Addict", "Spawning Success", "A School of Thought", "Unfrozen Friendship", "Feet of Strength", "Fruit Feint", "Fuzzy Memories", "Club Clique ", "No-Fail Whale", "Bagged the Bag", "A Noble Gas", "Survivor Island", "Stone Hugs are Nice Too", "Warm-Blooded Lizard", "That\'s So Hot"};
		/// <summary>
		/// Resolution texts. Each entry answers the request at the same index of Story_TextA: index
		/// 1 returns to the forgetful ruberry request, and index 36 thanks the lava character for
		/// seeds. Any reorder must be made in all four arrays together.
		/// </summary>
		public string[] Story_TextB = new string[]{"Thank you soooo much. This fine fruity fizz really did the trick! I guess I should let you go now... I\'m hungry, but eating you would be no way to show my gratitude. Toodle-oo!", "Oh, thanks for the ruberries! Wait... Who are you? What\'s with these ruberries? ...Why hello! Er, have we met?", "YOU are sho awwwwwesome! *hic* Sheriously... You\'re our besht friend. *hic* Next time, we\'ll throw a party for you... We promish... *hic*", "Avast, me hearties! Our pirate bellies be full o\' the power of orange grog. After we stop beatin\' each other up, we\'ll be on our merry way. Arr! We\'ll ne\'er forget yer kindness!", "You have been all kinds of sweet, so now it\'s time to get YOUR treat. Cast your wish there in the sand, and I shall do as you command. ...BUT MAKE IT SNAPPY! I\'VE GOT THINGS TO DO!", "What a darling you are! My daughter is going to be over the moon! From this day forward, you are always welcome in my kingdom. ", "FINALLY! THAT WHITE WHALE IS MINE! Oh! Um... I mean, I can\'t wait to explore the beautiful ocean and, uh, swim in it? Ah, who am I kidding? That whale is fishfood!", "Wow! You made me wait long enough! *sip* But it was worth it! THIS IS AMAZING! You have super smoothie skills. Or maybe I\'m just starving. In any case, I thank you, kind stranger.", "Heh heh. I hope you like the meal! I put a lot of heart into it!", "Thank you so much! No one ever helps witches, you know! Those children and adventurers won\'t know what hit them! You\'re a real sweetie!", "You\'re back! Step into the fairy ring, and in joy we all shall sing. You can keep your rings of gold; these fairies are mad for mold!", "I feel my branches growing fast! You are our savior! In just a few years, I\'ll touch my darling\'s lovely leaves. I can\'t wait! Thank you so much!", "Gah, I was a fruitcake thinking I could do this. This diet is wearing me thin! Turns out, it wasn\'t easy as pie! Hmph. You\'ll get no brownie points from me. I\'m thinking of nothing but a nice rump roast!", "My ssslippery palsss LOVE your sssnakey sssnacks! You are a sssuperssstar!", "Superb! My teeth are saved! Wow, it\'s even strawberry-flavored! How did you know that\'s my favourite? Let me give you a big scaly hug!", "Life goes on! Without your help, we\'d have all been doomed. That makes it an extra-good thing you decided to stop by, you know.", "Oh! Thank you so much for sorting out those thorns! I know it was tricky, but my skin is finally clear! What a relief!", "My hero! You\'ve painted all my pyramids. Thus I grant you safe passage through my land, and, if you ever come back, I have some pyramid plumbing that needs doing...", "Thank you so much for helping a mother in need! The little ones had a wonderful time, and your fruit cake was a big hit. You\'re such a dear!", "Hooray! Drink up, everyone! Let\'s get this team good and red again! Red! Red for the win! Red foreverrrrr!", "Ah! *glug* *glug* Wow, that\'s delicious! The perfect treasure-hunting brew, for sure. I can feel my zest for gold returning! Thank you!", "You\'re a spa savior! This is so perfectly relaxing, I can\'t stand it! Grab the magazines and some bubbles, girls - it\'s gossip time!", "Zzt! Ohmigosh! Zzt! I feel five hundred years younger! How nice of you! Thanks for your help!", "Perfect! We\'ll be rolling in cash and lovely mer-ladies in no time! Oh boy! I\'m so excited! But... what in the name of Atlantis am I gonna wear?", "A-choo! Th-thanks for the medicine! Whoa... it\'s already m-making me drowsy! I\'m g-going to get back to bed and s-sleep the rest of this off. You\'re the best, though!", "Yay! Everyone cool? Friends forever now, right? Right! Well, things got a little chilly for a moment, but it\'s all n-ice now! You saved us, pal!", "Ooh, now that\'s the stuff! This cream is working wonders on my woeful toes. Now I can get back to the hunt! You\'ve made a true friend today, juicemaster.", "Straight to the point - the kids are full of fencing fury and I couldn\'t be happier! They loved it! You\'re a darling beyond compare, and a friend to fencers everywhere.", "It worked! Just look at him devour his dinner! Grass makes the greatest smoothies, and yours are the best yet! Same time next week?", "YESSS! The powerrrrrr! Your juice is energizing beyond belief! It\'ll take TEN THOUSAND dances to tire me and my friends now. Thanks! C\'mon, folks - time to cut loose!", "The calories! Yes! Sweet, sweet calories! Urp! The pounds are just piling on, now! Thank you, kind traveler. With your drinks on our side, our challengers don\'t stand a chance!", "Uggh, seems like toucan\'t play this game. I am rusty! I used to be an adventurer like you once, then I took a sparrow to the knee. You feel bad for me you\'re letting me keep your bag of fruits? Awesome!", "Whoa, be still my beating fart. I am cured! No more silent but deadly bubbles. Thanks, you\'re sssuper! Ssstrike back at my friends? Of course not! I\'m a good sport! Ill even share my fizzy drink.", "The tribe has spoken: we have so much fruit we\'ll juice all day! But my, this is delicious, how about we become full-fledged fruitarians for good? New trendy diet, yes!", "Fruits don\'t get bruised when me hug them! Me hug everyone now! Squirrel here, she\'s me new friend. Me not sad no more. Yeah, me got feelings—me not made of stone. Oh wait.", "Wow, I can\'t hear the ticking now. Burp! My blood may be cold, but your kindness makes me feel warm and fuzzy. You\'re a solid ten on the scale, says this scaly lizard!", "Thanks for the seeds! I\'d reward you with a joke, but I don\'t want you to erupt with laughter. Glad I\'m gonna look sizzling for the ladies again. They\'ll lava me!"};
		public string RewardTitle = "Good Work!";
		/// <summary>
		/// Uses the bracketed token [Level], not a format item. String.Format leaves it untouched,
		/// so the number has to go in with a text replace, for example Replace("[Level]", "7")
		/// gives "You passed level 7 and earned:".
		/// </summary>
		public string RewardDetail = "You passed level [Level] and earned:";
		public string FacebookConnecting = "Connecting to Facebook...";
		public string FacebookSuccess = "Successfully connected to Facebook! Let\'s play!";
		public string FacebookFail = "Can\'t connect to Facebook. Please try again later.";
		/// <summary>
		/// Tip-of-the-day texts. The TipTitle and TipBody numbers do not line up one to one: there
		/// is no TipTitle1, and more TipTitle3/4 and TipBody5/6 appear further down. A body cannot
		/// be found from a title's number.
		/// </summary>
		public string TipHeader = "TIP OF THE DAY";
		public string TipTitle = "WATCH YOUR DIRECTION!";
		public string TipTitle2 = "TRY TO MAKE COMBINATIONS!";
		public string TipTitle5 = "SAVE YOUR PROGRESS!";
		public string TipTitle6 = "PLAY WITH FRIENDS!";
		/// <summary>
		/// Three direction tips, up/down, left/right and angled, that match the move directions in
		/// the How2Play pages. Each is fixed all-caps text.
		/// </summary>
		public string TipBody1 = "CUT 4 OR MORE FRUITS AND END YOUR MOVE UP OR DOWN";
		public string TipBody2 = "CUT 4 OR MORE FRUITS AND END YOUR MOVE LEFT OR RIGHT";
		public string TipBody3 = "CUT 4 OR MORE FRUITS AND END YOUR MOVE ANGLED";
		public string TipBody4 = "ANY TWO SPECIALS CAN BE COMBINED, REGARDLESS OF COLOR!";
		public string TipBody7 = "CONNECT WITH FACEBOOK TO SAVE YOUR PROGRESS ON EVERY DEVICE";
		public string TipBody8 = "CONNECT WITH FACEBOOK TO FOLLOW FRIENDS\' PROGRESS AND GET FREE HEARTS FROM THEM";
		public string More = "MORE";
		public string ServerDownTitle = "OOPS!";
		public string ServerDownBody = "A NAUGHTY CUBE UNPLUGGED THE SERVER. WE\'LL BE BACK SOON!";
		public string JuiceCubes = "Juice Cubes ??";
		public string Version = "Version";
		public string LorriRix = "LorriRix Limited (PPL) ?? 2013";
		public string GameDevelopByLorriRix = "GAME DEVELOPED BY IXRAREX";
		public string EndUserLicenseAgreement = "End User License Agreement";
		public string PrivacyPolicy = "Privacy Policy";
		/// <summary>
		/// Credits role labels only; no names are stored in this class. The labels for
		/// FunctionalAndLocalizationQA and FunctionalityAndLocalisationQA differ in wording and are
		/// separate fields.
		/// </summary>
		public string ExecutiveProducer = "Executive Producer";
		public string Producer = "Producer";
		public string Analytic = "Analytic";
		public string GameDesign = "Game Design";
		public string CreativeDirection = "Creative Direction";
		public string Programming = "Programming";
		public string Artwork = "Artwork";
		public string AnimationText = "Animation";
		public string QualityAssurance = "Quality Assurance";
		public string SoundAndMusic = "Sound and Music";
		public string SpecialThanks = "Special Thanks!";
		public string AllOur = "All our";
		public string BelovedPlayers = "beloved players!";
		public string GamePublishedByCytavikStars = "Game Published by Cytavik Stars";
		public string CytavikStarsPublishing = "Cytavik Stars Publishing";
		public string QADirector = "QA Director";
		public string QATestLead = "QA Test Lead";
		public string Localisation = "Localization";
		public string LocalizationQALead = "Localization QA Coordinator";
		public string FunctionalAndLocalizationQA = "Functional and Localization QA";
		public string Sourcing = "Sourcing";
		public string MarketingSupport = "Marketing & Support";
		public string Submissions = "Submissions";
		public string EVPGames = "EVP Games";
		public string SVPProductPublishing = "SVP Product & Publishing";
		public string SVPGamesBusiness = "SVP Games Business";
		public string SVPGameDevelopment = "SVP Game Development";
		public string VPGameDevelopment = "VP Game Development";
		public string VPTechnology = "VP Technology";
		public string DirectorGamesPortfolioPlanning = "Director Games Portfolio Planning";
		public string DirectorUserAcquisitionEngagement = "Director User Acquisition & Engagement";
		public string DirectorBusinessDevelopment = "Director Business Development";
		public string ArtDirector = "Art Director";
		public string CreativeDirector = "Creative Director";
		public string TechnicalDirector = "Technical Director";
		public string ProductionDirector = "Production Director";
		public string ChiefExecutiveOfficer = "Chief Executive Officer";
		public string ChiefOperatingOfficer = "Chief Operating Officer";
		public string ChiefMarketingOfficer = "Chief Marketing Officer";
		public string ChiefFinancialOfficer = "Chief Financial Officer";
		public string ChiefLegalOfficer = "Chief Legal Officer";
		public string FunctionalityAndLocalisationQA = "Functionality and Localization QA";
		public string BestSeller = "BEST VALUE!";
		public string MostPopular = "MOST POPULAR!";
		public string News = "NEWS";
		/// <summary>
		/// Later tip entries fill in TipTitle3/4 and TipBody5/6, which were skipped in the earlier
		/// block. Field order in the class has no meaning for lookups by name.
		/// </summary>
		public string TipTitle3 = "CONNECT FRUITS!";
		public string TipTitle4 = "CONNECT ALL YOU CAN!";
		public string TipBody5 = "SELECT A FRUIT CUBE AND CONNECT IT TO OTHER CUBES OF THE SAME COLOR";
		public string TipBody6 = "CONNECT 8 FRUIT CUBES OF THE SAME COLOR TO CREATE THE MULTI-FRUIT BOMB!";
		public string PurchaseFailText = "Transaction Not Completed";
		public string PurchaseFailDetailText = "The money was not removed from your account. Please check your internet connection and try again.";
		public string PurchaseFailRestructedText = "Unable to Purchase";
		public string PurchaseFailRestructedDetailText = "In-app purchases are restricted on this device.";
		public string Back = "Back";
		/// <summary>
		/// The trailing ellipsis is a single Unicode character (U+2026), not three periods, so
		/// "Processing…" is 11 characters long. Swapping it for "..." changes the length and can
		/// change how the text wraps.
		/// </summary>
		public string PurchaseWaitForServerText = "Processing…";
		public string PurchaseWaitForServerDetail = "Waiting for server…";
		public string PurchaseNoGoogleAccountText = "Google Account";
		public string PurchaseNoGoogleAccountDetail = "You haven\'t activated your purchase account yet. Please enable it in order to continue.";
		public string Activate = "Activate";
		public string Deactivate = "Deactivate";
		public string ExitWarningTitle = "Quit Game";
		public string ExitWarningBody = "Are you sure?";
		public string Cancel = "Cancel";
		/// <summary>
		/// Longer counterpart of FailBomb. The two fields are independent, so one can be shown as a
		/// reason and this one as a detail.
		/// </summary>
		public string FailBombDetail = "You let a Time Bomb explode!";
		public string Credits = "Credits";
		public string Congrats = "Congratulations!!";
		public string PassportSuccess = "You have found a map piece";
		public string PassportFail = "There was no map in this treasure chest...";
		public string Search = "Search";
		/// <summary>
		/// Six junk-item names numbered 1 to 6 in the field name. They are separate fields rather
		/// than an array, so picking one by number needs an explicit mapping.
		/// </summary>
		public string Junk1 = "Rotten Apple!";
		public string Junk2 = "Stinky Fish!";
		public string Junk3 = "Rusty Can!";
		public string Junk4 = "Lost Anchor!";
		public string Junk5 = "Missing Shoe!";
		public string Junk6 = "Broken Sink!";
		/// <summary>
		/// Both web purchase strings use the [n] token, not {0}. For example, Replace("[n]", "50")
		/// gives "A Sack of 50 Gold Bars.", while String.Format would leave "[n]" in the text.
		/// </summary>
		public string WebPurchaseTitle = "A Sack of [n] Gold Bars.";
		public string WebPurchaseBody = "Grab a sack of [n] gold bars and enjoy!";
		/// <summary>
		/// Error messages, one per recovery: retry, refresh the browser, restart the app, and a
		/// generic try-again. ErrorWarningForceRetry below is a shorter retry variant kept as its
		/// own field.
		/// </summary>
		public string ErrorWarningRetry = "Problem communicating with the server. Please retry.";
		public string ErrorWarningRefresh = "Technical problem. Please refresh your browser.";
		public string ErrorWarningRestart = "Problem communicating with the server. Please restart the app";
		public string ErrorWarningClose = "Technical problem. Please try again.";
		public string Refresh = "Refresh";
		public string AskPassportDescOld = "Ask for map pieces from 3 different friends to unlock the next island!";
		public string ErrorWarningForceRetry = "Communication error. Please retry.";
		/// <summary>
		/// Facebook payment outcome texts: success, refund, chargeback and chargeback reversal. The
		/// titles and bodies are separate fields, and the reversal body has no title field of its
		/// own.
		/// </summary>
		public string FacebookPurchaseSuccessTitle = "Gold Received!";
		public string FacebookPurchaseChargeBackTitle = "Invalid Purchase";
		public string FacebookPurchaseRefundTitle = "Purchase Refunded";
		public string FacebookPurchaseSuccess = "Facebook has confirmed your purchase. Have fun and enjoy your gold!";
		public string FacebookPurchaseRefund = "We have refunded your purchase. We hope you continue to enjoy Juice Cubes.";
		public string FacebookPurchaseChargeBack = "Facebook reports that your payment is incomplete. Please check Facebook Support for answers!";
		public string FacebookPurchaseChargeBackReversal = "Facebook has confirmed your purchase. Have fun and enjoy Juice cubes!";
		public string ReferenceNumber = "Reference Number:";
		public string WINTERSALES1 = "GET 20% MORE";
		public string WINTERSALES2 = "UNTIL DEC 31ST";
		public string HelpStruckTitle = "HELP STUCK FRIENDS!";
		/// <summary>
		/// The {0} item here is a number of days. For example, String.Format(HelpStruckTextMoves,
		/// 4) gives "HAS BEEN STUCK FOR 4 DAYS! SEND HELP WITH EXTRA MOVES!". The text starts with
		/// a verb and no subject.
		/// </summary>
		public string HelpStruckTextMoves = "HAS BEEN STUCK FOR {0} DAYS! SEND HELP WITH EXTRA MOVES!";
		public string HelpStruckTextTime = "HAS BEEN STUCK FOR {0} DAYS! SEND HELP WITH EXTRA TIME!";
		public string SupportFriendsTitle = "SUPPORT YOUR FRIENDS!";
		public string SupportFriendsText = "SEND HELP BY SENDING A HEART!";
		/// <summary>
		/// Only the level number is a format item. The amounts, 3 moves and 60 seconds, are fixed
		/// in the literal, so String.Format(SendMoves, 15) yields "HAS SENT YOU 3 MOVES FOR LEVEL
		/// 15".
		/// </summary>
		public string SendMoves = "HAS SENT YOU 3 MOVES FOR LEVEL {0}";
		public string SendTime = "HAS SENT YOU 60 SECONDS FOR LEVEL {0}";
		public string FacebookGiftTitle = "Gave a gift to your friends";
		public string FacebookGiftBody = "Hey, here is a helping hand to play Juice Cubes. Come on and join the fun now! And if you can help me out, that would be great too!";
		public string Invite = "INVITE";
		public string Friend = "FRIEND";
		public string AddFriends = "ADD FRIENDS";
		public string NoMessageAddFriends = "NO MESSAGES! HOW ABOUT ADDING SOME FRIENDS?";
		/// <summary>
		/// Begins with a lowercase verb and no subject, like MESSAGE_Invite_Receive further down.
		/// Either reads as a sentence only when another text is placed in front.
		/// </summary>
		public string FacebookInviteTitle = "sent you a Juice Cubes request";
		public string FacebookInviteBody = "Hey there! Come on, be my friend in Juice Cubes and help me solve challenging puzzles! Let\'s travel together to distant islands with pirates, mermaids, witches, and much more!";
		public string GoogleAuthenticateFailedText = "Login Failed";
		public string GoogleAuthenticateFailedDetailText = "Google Play Services must be installed.";
		public string ShareEventPopupHeader = "AWESOME!";
		public string ShareEventPopupText1 = "You arrived at a new island, full of new levels!";
		public string ShareEventPopupText2 = "Tell your friends!";
		public string ShareEventPopupButton = "SHARE";
		/// <summary>
		/// Two bracketed tokens, [Name] and [Chapter], which are filled by text replacement.
		/// ShareEventName uses [Name] and ShareEventCaption uses [Chapter]; neither is a
		/// String.Format item.
		/// </summary>
		public string ShareEventName = "[Name] discovered a new episode in Juice Cubes!";
		public string ShareEventCaption = "Can you also master the [Chapter] episode?";
		public string ShareEventDescription = "Connect fruit cubes, unlock exciting episodes, and reach the top!";
		public string ContinuePlaying = "Continue Playing?";
		public string SummerProDesc = "THE SIZZLING JUICE CUBES SUMMER SALE! Quench your thirst with our refreshing offers - massive discounts on hearts and pre-level boosters, plus tons more gold in select bundles!";
		public string WatchVideo = "Watch a Video";
		public string GetFree = "Get 1 free";
		public string HeartSuccess = "You got a free heart";
		public string NotiSetting = "Notification";
		public string SimpleFree = "Free!";
		public string RateUsPopupHeadline = "Having Fun?";
		public string RateUsPopupText = "Would you give us a 5 Star rating?";
		public string RateUsPopupButtonNo = "No Way!";
		public string RateUsPopupButtonYes = "Absolutely!";
		public string SendUsEmailPopupText = "Please help us to improve. What would it take to make Juice Cubes a 5 star game?";
		public string SendUsEmailPopupButtonNo = "Not now";
		public string SendUsEmailPopupButtonYes = "Email us";
		public string ContactUs = "Contact us";
		public string Yes = "Yes";
		public string No = "No";
		public string PlayToUnlock = "Play to unlock";
		/// <summary>
		/// WatchAds_watch and WatchAds_for are single words meant to surround other content.
		/// Neither carries spacing, so any joining code supplies the separators.
		/// </summary>
		public string WatchAds_watch = "Watch";
		public string WatchAds_for = "for";
		public string MandatoryUpdateText = "Your current game version is outdated. Please download the latest update.";
		public string MaintenanceModeText = "The server is under maintenance. Please be patient.";
		public string MaintenanceRemainingTime = "Estimated time";
		public string Congratulations = "Congratulations";
		public string Android_Permission_Message = "Juice Cubes requires some permissions to access your device to be able to save and load your progress without problem!";
		public string BoosterPack_Title = "Would you like to buy these boosters?";
		public string Seasonal_Open_All_Chest = "Open all";
		public string Seasonal_Reward_Message = "Rewards";
		public string SOCIAL_InviteFriendsTitle = "Invite your friends";
		public string SOCIAL_InviteFriendsSend = "Invite your friend to play with you";
		public string SOCIAL_InviteFriendsRecieve = "Join me in Juice Cubes - let\'s go!";
		public string SOCIAL_BeatFriendTitle = "Friend beaten!";
		public string SOCIAL_BeatFriendBody = "Wow, you beat your friend!";
		public string SOCIAL_BeatFriendTaunt = "Let your friend know";
		public string SOCIAL_BeatenTitle = "High score beaten!";
		public string SOCIAL_BeatenBody = "I beat your high score on level {0} in Juice Cubes!";
		public string SOCIAL_ConnectFacebookTitle = "Connect to Facebook";
		public string SOCIAL_ConnectFacebookBody = "Connect to Facebook to save your progress and receive gold";
		/// <summary>
		/// Labels for choosing between saves. There are three tab labels, Google Play, Facebook and
		/// Local Device, and two buttons. The warning text states that the unchosen save will be
		/// deleted.
		/// </summary>
		public string GOOGLECLOUDSAVE_Header = "Overwrite Save";
		public string GOOGLECLOUDSAVE_Body = "Please choose which save data you wish to use";
		public string GOOGLECLOUDSAVE_CloudTab = "Google Play";
		public string GOOGLECLOUDSAVE_FacebookTab = "Facebook";
		public string GOOGLECLOUDSAVE_LocalTab = "Local Device";
		public string GOOGLECLOUDSAVE_Button_UseData = "Use Data";
		public string GOOGLECLOUDSAVE_Button_UseLocalData = "Use Local Data";
		public string GOOGLECLOUDSAVE_SaveWarning = "Are you sure? You will use this save and your other save will be deleted";
		public string GOOGLECLOUDSAVE_SaveDisconnectWarning = "Are you sure? You have to log out from Facebook for this function.";
		public string GOOGLECLOUDSAVE_ConfirmUseLocalData = "Your data is already up to date";
		public string GOOGLEPLAY_MenuHeader = "Google Play Games";
		public string GOOGLEPLAY_Achievements = "Achievements";
		public string GOOGLEPLAY_LeaderBoard = "Leaderboard";
		public string GOOGLEPLAY_SendGift = "Send Gift";
		public string GOOGLEPLAY_ReceiveGift = "Receive Gift";
		public string GOOGLEPLAY_LoadData = "Load Data";
		public string GOOGLEPLAY_Connect = "Connect";
		public string GOOGLEPLAY_WatchAds_Button = "Watch";
		public string GOOGLEPLAY_WatchAdsConfirmation_Description = "Watch a video and double your score";
		public string GOOGLEPLAY_WatchAdsConfirmation_Bonus = "Get Bonus";
		public string GOOGLEPLAY_WatchAdsConfirmation_NoBonus = "No thanks";
		public string GOOGLEPLAY_GIFT_SendHeart = "Send a heart to friend";
		public string GOOGLEPLAY_GIFT_AskHeart = "Ask friend for a heart";
		public string GENERIC_Bonus_Score = "Bonus Score";
		public string GENERIC_Sure = "Sure";
		public string GENERIC_NotYet = "Not Yet";
		public string GENERIC_DropItem = "Item";
		public string GENERIC_Collect = "Collect";
		public string GENERIC_Quit = "Quit";
		public string GENERIC_AskFriends_Short = "Ask";
		/// <summary>
		/// Weekly event texts in two themed sets, pirate and space, each with cooldown, entry,
		/// finish and reject messages. Only the Reject texts take {0}, the level that must be
		/// cleared first.
		/// </summary>
		public string WEEKLY_Cooldown_Pirate = "Treasure Island is lost! The Cubes are searching for it again!";
		public string WEEKLY_Entry_Pirate = "Treasure Island has appeared! Finish the challenge to get huge rewards!";
		public string WEEKLY_Finish_Pirate = "Congratulation! The treasure is yours for the taking! Play again next weekend!";
		public string WEEKLY_Reject_Pirate = "You need to clear level {0} first to enter Treasure Island!";
		public string WEEKLY_Cooldown_Space = "Your spaceship was hit! Wait for the Cubes to get back on track.";
		public string WEEKLY_Entry_Space = "Your space ship is ready. Let\'s go for an adventure and get huge rewards!";
		public string WEEKLY_Finish_Space = "Congratulations! You\'ve collected all treasures. Play again next weekend!";
		public string WEEKLY_Reject_Space = "The spaceship isn\'t ready, please clear level {0} to start the adventure";
		public string SOCIAL_FriendPanel_ConnectTease = "Save your progression and play with your friends.";
		public string GENERIC_GetFreeGift = "Get Free Gift";
		public string GENERIC_Link = "Link";
		public string GENERIC_YouGot = "You got";
		public string MAIL_SuperSonicRewardSender = "Free Gold received";
		public string MAIL_PendingItem = "Claim your reward!";
		public string DAILYREWARD_Header = "Daily Rewards";
		public string GENERIC_Stop = "Stop";
		public string RETENTION_ComeBackChestText = "Pippin found tresure chests. Pass these levels and get your rewards!";
		public string NOTIFICATION_ComeBackChestMessage = "Pippin found tresure chests. Come back and get your rewards!";
		public string INVITE_REWARD_Title = "Invitation Rewards";
		public string INVITE_REWARD_Body = "Invite your friends to play and connect to Facebook for special rewards!";
		public string MESSAGE_Invite_Receive = "has joined Juice Cubes!";
		public string ANNIVERSARY_PopupTitle = "Happy Birthday!";
		/// <summary>
		/// The {0} item is a number of hours. For example, String.Format(ANNIVERSARY_PopupDesc, 48)
		/// ends "enjoy unlimited hearts for 48 hours." The anniversary count itself is fixed text.
		/// </summary>
		public string ANNIVERSARY_PopupDesc = "Thank you for playing! Juice Cubes turns 3 years today. Celebrate with us and enjoy unlimited hearts for {0} hours.";
		public string MAIL_FreeGiftReceived = "Free Gift Received";
		public string MAIL_BonusOfferReceived = "Extra offer item received";
		public string GENERIC_Claim = "Claim";
		public string AdventCalendar_Title = "Holiday Calendar";
		/// <summary>
		/// Generic one-item templates. GENERIC_Chapter and GENERIC_World each wrap a number, so
		/// String.Format(GENERIC_World, 3) gives "World 3".
		/// </summary>
		public string GENERIC_Chapter = "Chapter {0}";
		public string InfoBossBriefing = "This is a Boss Challenge";
		public string FailBoss = "You lost the boss challenge";
		public string GENERIC_Boss = "Boss";
		public string GENERIC_World = "World {0}";
		public string GENERIC_CurrentWorld = "Current World";
		public string GENERIC_ContestTitle = "Pumpkin Contest";
		public string GENERIC_ContestBegin = "Jack the Pumpkin is taking over the Juice isles! Slash him and take back the isles! How many pumpkins can you slash?";
		public string GENERIC_ContestEnd = "Jack the Pumpkin is gone! Thank you for taking back the Juice isles!";
		/// <summary>
		/// Seasonal copies of InfoBringDownBriefing and FailBringDown with identical text. They are
		/// separate fields, so seasonal wording can diverge without affecting the regular objective
		/// texts.
		/// </summary>
		public string SeasonalInfoBringDownBriefing = "Make all the items fall!";
		public string SeasonalFailBringDown = "You did not make all the items fall!";
		/// <summary>
		/// Takes the required level as {0}, the same pattern as the WEEKLY_Reject texts. For
		/// example, String.Format(Seasonal_LevelRequire_Warning, 30) asks the player to clear level
		/// 30.
		/// </summary>
		public string Seasonal_LevelRequire_Warning = "You are still not strong enough to help Pippin. Clear level {0} to train yourself!";
		public string Seasonal_WelcomeTo_Map_Message = "Help Pippin fight the witch and rescue his friends!";
		public string Seasonal_Leave_Map_Message = "Do you wish to leave the Halloween Challenge now?";
		public string Seasonal_Congrats_Message = "Congratulations! Pippin defeated the witch and rescued all his friends. Party time!";
		public string CharityCampaign_Start = "The elephants need help! Help us raise funds by purchasing our charity package. Check out Juice Cubes Facebook page for more details and updates";
		public string CharityCampaign_End = "Thanks everyone for helping us raise funds for elephants in need! Check out our Facebook for all updates!";
		public string CharityCampaign_FacebookShare = "It’s time to give back! Join Juice Cubes and our mission to help the elephants research!";
		public string Generic_VisitShop = "Visit Shop";
		public string SearchCompleteLocalNotificationAlertBody = "Come back to get your map piece!";
		public string Generic_NotEnoughGold = "You don\'t have enough gold";
		public string StarterPack_Title = "Starter Pack";
		public string StarterPack_Ribbon = "1 Time Only!";
		/// <summary>
		/// Combines a format item with an embedded line break. For example,
		/// String.Format(StarterPack_GetUnlimitedHearts, 24) gives "24 Hour" and "Unlimited Hearts"
		/// on two lines, because \n is a real newline character in the string.
		/// </summary>
		public string StarterPack_GetUnlimitedHearts = "{0} Hour\nUnlimited Hearts";
		/// <summary>
		/// Starts with a literal asterisk and contains a \n newline, so it is displayed as two
		/// lines. No format item is present.
		/// </summary>
		public string StarterPack_UnlmitedHeartInfo = "*Can activate at time\nof your choice";
		public string StarterPack_ConfirmationText = "Thanks for purchasing! Your Unlimited Hearts can be activated from the Heart Bar.";
		public string UnlimitedHeartActivated = "Unlimited Hearts is currently activated!";
		public string Generic_TimeLeft = "Time Left";
		public string Generic_Restart = "Restart";
		/// <summary>
		/// Gold store tab and badge labels. GoldStore_OfferEnd has no time value in it, so any
		/// remaining time has to be shown as separate text.
		/// </summary>
		public string GoldStore_Gold = "Gold";
		public string GoldStore_Churm = "Extra";
		public string GoldStore_Offer = "Offer";
		public string GoldStore_OfferEnd = "Ends in";
		public string Forever = "Forever";
		/// <summary>
		/// Empty constructor. The inline field initializers run before this body, so every instance
		/// already holds all the default English strings and the four story arrays when
		/// construction finishes. Each construction allocates new arrays, so changing an array
		/// element affects only that instance.
		/// </summary>
		public LocalizationResources()
		{
		}
	}
}

/*
 * Records gifts granted and gifts spent as two separate lists of transactions, each naming a gift
 * type and an optional level. GenerateDefaultData must create both lists before any gift is added,
 * another list is merged in or IsEmpty is read. ToJson writes the whole object out through JsonFx.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JsonFx.Json;

namespace v1
{
    [Serializable]
    public class GiftTransactionList : IUserData, IJsonSerializable
    {
        public List<GiftTransaction> addGifts;
        public List<GiftTransaction> useGifts;

        /// <summary>
        /// Both lists must already exist; if either is still null, reading Count throws instead of
        /// reporting empty.
        /// </summary>
        public bool IsEmpty => addGifts.Count == 0 && useGifts.Count == 0;

        public string ToJson() {
            return JsonWriter.Serialize(this);
        }

        //=============================================
        // IUSERDATA
        //=============================================
        public void GenerateDefaultData()
        {
            addGifts = new List<GiftTransaction>();
            useGifts = new List<GiftTransaction>();
        }

        /// <summary>
        /// Appends the other object's entries after this one's and keeps duplicates; the argument's
        /// own lists are left as they were.
        /// </summary>
        public void MergeWith(GiftTransactionList oldGiftTransection)
        {
            addGifts.AddRange(oldGiftTransection.addGifts);
            useGifts.AddRange(oldGiftTransection.useGifts);
        }

        /// <summary>
        /// The levelId argument is stored in levelNumber; leaving it out gives a null level for
        /// gifts not tied to one.
        /// </summary>
        public void CreateAddGift(string giftType, int? levelId = null)
        {
            addGifts.Add(new GiftTransaction
            {
                giftType = giftType,
                levelNumber = levelId
            });
        }

        public void CreateUseGift(string giftType, int? levelId = null)
        {
            useGifts.Add(new GiftTransaction
            {
                giftType = giftType,
                levelNumber = levelId
            });
        }
    }

    [Serializable]
    public class GiftTransaction
    {
        // An element, not an attribute: XmlSerializer takes no nullable attribute.
        public int? levelNumber;
        [XmlAttribute]
        public string giftType;
    }
}

/*
 * Holds a user's gift list; each record pairs a level, gift type and amount.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OldGift
{
    public class UserGiftData
    {
        public List<GiftData> GiftData;
    }

    public class GiftData
    {
        public int levelId;
        public v1.GiftTypeDef giftType;
        public int amount;
    }
}

using System;

namespace v1
{
    /// <summary>
    /// Values are explicit, so they survive reordering; keep them if they are persisted.
    /// </summary>
    public enum FlyingToMapType
    {
        None = 0,
        FirstForth = 1,//when player win - Type == WIN
        Forth = 2,//on map, click level, click play, go to InGame, will be used in load map
        Back = 3//in ingame, choose backhome/retry -> backhome then go map
    }
}

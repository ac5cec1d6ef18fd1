/*
 * Rearranges the movable cubes on the board and manages the path the player draws across tiles.
 * The shuffle coroutine first writes a random permutation of types into the cube data and asks
 * FindBoardHint whether a move exists. If none exists, it builds a matching group or a bomb pair
 * before despawning and respawning the cubes one frame per cell and posting SHUFFLE_FINISH. Path
 * drawing works in a cycle: a candidate tile is validated before it joins PathList, pooled line
 * segments, anchors and chain-link indicators are then spawned for the path, and trimming removes
 * tiles past a chosen one and returns their pooled objects. The remaining methods run column
 * scanning, landing feedback for dropped cubes and queued bomb sequences in a fixed order. State
 * shared across these methods includes isShuffling, PathList, pathPool and the line objects stored
 * on each tile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using v1;
using UnityEngine;

namespace v1
{
    public partial class BoardManager : MonoBehaviour
    {
        /// <summary>
        /// Generate shuffle cube list
        /// </summary>
        public IEnumerator ShuffleCubesInBoard()
        {
            // The flag is set before the first yield and cleared only after the finish message is
            // posted, so starting this coroutine again while one is running does nothing at all.
            if (boardData != null && !isShuffling) //add condition to prevent call it multiple time
            {
                isShuffling = true;
                // Maps a board position (x = column, y = row) to the type the cell will hold after
                // the shuffle; only cells listed here are touched by the two apply loops at the
                // end.
                Dictionary<Vector2, CubeType> reShuffleList = new Dictionary<Vector2, CubeType>();
                // Normal types that can fill a group of three, counting bombs that map to that
                // type.
                List<CubeType> listOfCubeCanPlace = new List<CubeType>();
                // tempCubes and tempPos run in parallel: the types and positions of cubes on tiles
                // with no layer-0 object, which are the only cells whose contents may move.
                List<CubeType> tempCubes = new List<CubeType>();
                // Count of each normal type among the movable cubes, used to decide which types
                // can form a group of three.
                Dictionary<CubeType, int> groupOfCubes = new Dictionary<CubeType, int>();
                // Bombs in the DOUBLE_BOMB1..CHANGING_BOMB range found among the movable cubes,
                // placed separately from normal types.
                List<CubeType> bombList = new List<CubeType>();
                List<Vector2> tempPos = new List<Vector2>();

                // maxY is the row count; rows are walked from maxY - 1 down to 0, i.e. from the
                // bottom row upward.
                int maxY = boardData.TileList.Count;

                // Seeds Unity's generator, used below for the Range picks, from the current second
                // (0 to 59); the System.Random created later is seeded on its own.
                UnityEngine.Random.seed = DateTime.Now.Second;

                NormalBoardTile tile;

                // Only middle-layer cubes with a type up to COCO_DRAGON and outside the
                // simple-bomb range take part; simple bombs and higher types are not collected and
                // stay exactly as they are.
                for (int col = 0; col < boardData.TileList[0].Count; col++)
                {
                    for (int row = maxY - 1; row >= 0; row--)
                    {
                        if (boardData.TileList[row][col] is NormalBoardTile)
                        {
                            tile = (NormalBoardTile)boardData.TileList[row][col];

                            // LayerCubeData[1] holds the cube itself; LayerCubeData[0] is the
                            // static layer whose presence pins the cube to its cell.
                            GenericCube midLayerCube = tile.LayerCubeData[1];

                            if (midLayerCube != null && midLayerCube.Type <= CubeType.COCO_DRAGON)
                            {
                                if (midLayerCube.Type < CubeType.CUBETYPE_SIMPLE_BOMB1 || midLayerCube.Type > CubeType.CUBETYPE_SIMPLE_BOMB2)
                                {
                                    if (tile.LayerCubeData[0] == null)//tile has no static , can be swap
                                    {
                                        tempPos.Add(new Vector2(col, row));
                                        tempCubes.Add(midLayerCube.Type);
                                    }
                                    else//tile has static, it keeps its place
                                    {
                                        // A pinned cube keeps its cell and type, but is still
                                        // listed so the apply loops revisit it; for such tiles the
                                        // type is rewritten in place rather than respawned.
                                        reShuffleList.Add(new Vector2(col, row), midLayerCube.Type);

                                    }
                                }
                            }
                        }
                    }
                }

                // This single generator serves every later Next call: the permutation, the colour
                // pick and the bomb picks.
                System.Random rand = new System.Random(); //reuse this Random

                // Drawing a random remaining type and removing it yields a random permutation;
                // e.g. types A,B,C over three cells may come out B,C,A. Only Type is changed, so
                // the arrangement can be tested before anything is redrawn.
                foreach (Vector2 pos in tempPos)
                {
                    int index = rand.Next(tempCubes.Count);
                    boardData.TileList[(int)pos.y][(int)pos.x].LayerCubeData[1].Type = tempCubes[index];
                    tempCubes.RemoveAt(index);
                }
                // FindBoardHint fills hintList from the permuted data; an empty list sends the
                // code into the branch that constructs a hint itself.
                FindBoardHint();

                if (hintList.Count == 0)
                {
                    // tempCubes is empty after the permutation and is rebuilt here. Each movable
                    // cube goes either into bombList or into tempCubes with its count, and every
                    // movable cell is then set to Apple, so the helper scan below runs on a board
                    // whose movable cells all share one type.
                    foreach (Vector2 pos in tempPos)
                    {
                        tile = (NormalBoardTile)boardData.TileList[(int)pos.y][(int)pos.x];
                        GenericCube midLayerCube = tile.LayerCubeData[1];
                        if (midLayerCube.Type >= CubeType.CUBETYPE_DOUBLE_BOMB1 && midLayerCube.Type <= CubeType.CUBETYPE_CHANGING_BOMB)
                        {
                            bombList.Add(midLayerCube.Type);
                        }
                        else if (midLayerCube.Type < CubeType.CUBETYPE_SIMPLE_BOMB1 || midLayerCube.Type > CubeType.CUBETYPE_SIMPLE_BOMB2)
                        {
                            tempCubes.Add(midLayerCube.Type);
                            if (groupOfCubes.ContainsKey(midLayerCube.Type))
                            {
                                groupOfCubes[midLayerCube.Type]++;
                            }
                            else
                            {
                                groupOfCubes.Add(midLayerCube.Type, 1);
                            }
                        }
                        midLayerCube.Type = CubeType.Apple;
                    }

                    // A type qualifies when it has three cubes, or when its count plus bombs that
                    // ChangeBombTypeToNormal maps to it reaches three. Example: two cubes of type
                    // X and one bomb mapping to X give colorCount 3, so X is added and the bomb
                    // loop stops.
                    foreach (KeyValuePair<CubeType, int> group in groupOfCubes)
                    {
                        if (group.Value >= 3)
                        {
                            listOfCubeCanPlace.Add(group.Key);
                        }
                        else
                        {
                            int colorCount = group.Value;
                            foreach (var item in bombList)
                            {
                                CubeType Type = CubeManager.ChangeBombTypeToNormal(item);
                                if (Type == group.Key)
                                {
                                    colorCount++;
                                    if (colorCount >= 3)
                                    {
                                        listOfCubeCanPlace.Add(group.Key);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // A hint is built only if some type can fill a group or at least two bombs can
                    // form a pair; otherwise the final else scatters bombs and cubes at random
                    // with no guarantee.
                    if (listOfCubeCanPlace.Count > 0 || bombList.Count >= 2)
                    {
                        maxY = boardData.TileList.Count;
                        //list of 3 tiles of the same color 
                        List<List<NormalBoardTile>> resort = new List<List<NormalBoardTile>>();
                        //list of 2 tiles of the same color 
                        List<List<NormalBoardTile>> bomb = new List<List<NormalBoardTile>>();


                        // FindHintHelper runs from every tile with a middle cube; lists of three
                        // or more tiles become candidate groups (resort), and lists of exactly two
                        // with no layer-0 object on either tile become candidate bomb pairs.
                        for (int col = 0; col < boardData.TileList[0].Count; col++)
                        {
                            for (int row = maxY - 1; row >= 0; row--)
                            {
                                if (boardData.TileList[row][col] is NormalBoardTile)
                                {
                                    tile = (NormalBoardTile)boardData.TileList[row][col];
                                    if (tile.LayerCubeData[1] != null)
                                    {
                                        List<NormalBoardTile> list = FindHintHelper(tile);
                                        if (list != null)
                                        {

                                            if (list.Count >= 3)
                                            {
                                                resort.Add(list);
                                            }
                                            else if (list.Count == 2)
                                            {
                                                bool canAdd = true;

                                                foreach (var pairTile in list)
                                                {
                                                    if (pairTile.LayerCubeData[0] != null)
                                                    {
                                                        canAdd = false;
                                                    }
                                                }
                                                if (canAdd)
                                                {
                                                    bomb.Add(list);
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (resort.Count > 0)
                        {
                            // One candidate group is picked with Unity's generator; its tiles only
                            // serve as possible starting points for the three cells below.
                            int index = UnityEngine.Random.Range(0, resort.Count);
                            int startIndex;
                            Vector2 neighbour;
                            Vector2 prePos = new Vector2();
                            List<Vector2> positions = new List<Vector2>();
                            List<NormalBoardTile> items = resort[index];

                            // Each attempt takes a random start tile, then up to two movable
                            // neighbours of it, then, if still short, movable neighbours of the
                            // last neighbour added (prePos); attempts repeat until three positions
                            // are found.
                            while (positions.Count < 3)
                            {
                                startIndex = UnityEngine.Random.Range(0, items.Count);
                                positions = new List<Vector2>();
                                positions.Add(new Vector2((int)items[startIndex].PositionInBoard.x, (int)items[startIndex].PositionInBoard.y));
                                // First ring around the start, scanning offsets -1..1 in x then y;
                                // no duplicate check is needed since each offset is distinct and
                                // (0,0) is skipped.
                                for (int i = -1; i <= 1; i++)
                                {
                                    if (positions.Count == 3)
                                        break;
                                    for (int j = -1; j <= 1; j++)
                                    {
                                        if (i != 0 || j != 0)
                                        {
                                            neighbour = new Vector2((int)items[startIndex].PositionInBoard.x + i, (int)items[startIndex].PositionInBoard.y + j);
                                            if (tempPos.Contains(neighbour))
                                            {
                                                positions.Add(neighbour);
                                                prePos = neighbour;
                                                if (positions.Count == 3)
                                                    break;
                                            }
                                        }
                                    }
                                }

                                // Second ring around prePos skips cells already chosen, so the
                                // three positions form a chain of adjacent cells.
                                if (positions.Count < 3)
                                {
                                    for (int i = -1; i <= 1; i++)
                                    {
                                        if (positions.Count == 3)
                                            break;
                                        for (int j = -1; j <= 1; j++)
                                        {
                                            if (i != 0 || j != 0)
                                            {
                                                neighbour = new Vector2(prePos.x + i, prePos.y + j);
                                                if (tempPos.Contains(neighbour) && !positions.Contains(neighbour))
                                                {
                                                    positions.Add(neighbour);
                                                    if (positions.Count == 3)
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            if (positions.Count >= 3)
                            {
                                // With a placeable type, each free chosen cell takes that type
                                // from tempCubes while copies remain, then a bomb mapping to it;
                                // each filled cell leaves tempPos so the final fill cannot
                                // overwrite it.
                                if (listOfCubeCanPlace.Count > 0)
                                {
                                    // Picks the group's type with System.Random from the
                                    // qualifying types.
                                    CubeType type = listOfCubeCanPlace[rand.Next(listOfCubeCanPlace.Count)];
                                    foreach (Vector2 pos in positions)
                                    {
                                        tile = (NormalBoardTile)boardData.TileList[(int)pos.y][(int)pos.x];
                                        if (tile.LayerCubeData[0] == null) //check if tile has sticky
                                        {
                                            if (tempCubes.Contains(type))
                                            {
                                                reShuffleList[pos] = type;
                                                tempCubes.Remove(type);
                                                tempPos.Remove(pos);
                                            }
                                            else
                                            {
                                                bool isChanged = false;
                                                foreach (var item in bombList)
                                                {
                                                    CubeType normalType = CubeManager.ChangeBombTypeToNormal(item);
                                                    if (normalType == type)
                                                    {
                                                        reShuffleList[pos] = item;
                                                        tempPos.Remove(pos);
                                                        isChanged = true;
                                                        break;
                                                    }
                                                }
                                                // List.Remove drops the first bomb equal to the one
                                                // placed, keeping bombList in step with what was
                                                // used.
                                                if (isChanged)
                                                    bombList.Remove(reShuffleList[pos]);
                                            }
                                        }
                                    }

                                    // isAllSameType stays true only when all three cells hold the
                                    // same type. A mixed result (normal cubes plus bombs) falls
                                    // into the branch below.
                                    bool isAllSameType = true;
                                    CubeType firstType = reShuffleList[positions[0]];
                                    foreach (Vector2 pos in positions)
                                    {
                                        if (firstType != reShuffleList[pos])
                                        {
                                            isAllSameType = false;
                                            continue;
                                        }
                                    }
                                    // For a mixed group with at least two spare bombs, normal
                                    // cells in the group are swapped for random bombs and their
                                    // types returned to tempCubes for the final fill. The Count >
                                    // 1 test is rechecked per cell: with three spare bombs, the
                                    // first two normal cells are swapped and the third kept.
                                    if (!isAllSameType && bombList.Count >= 2)
                                    {
                                        foreach (Vector2 pos in positions)
                                        {
                                            tile = (NormalBoardTile)boardData.TileList[(int)pos.y][(int)pos.x];
                                            if (reShuffleList[pos] < CubeType.CUBETYPE_SIMPLE_BOMB1 || reShuffleList[pos] > CubeType.CUBETYPE_CHANGING_BOMB)
                                            {
                                                if (tile.LayerCubeData[0] == null && bombList.Count > 1) //check if tile has sticky
                                                {
                                                    tempCubes.Add(reShuffleList[pos]);
                                                    int bombIndex = rand.Next(bombList.Count);
                                                    reShuffleList[pos] = bombList[bombIndex];
                                                    bombList.RemoveAt(bombIndex);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (bombList.Count >= 2)
                                {
                                    // With no qualifying type, up to two free cells of the group
                                    // each take whatever bomb is first in bombList at that moment,
                                    // and that entry is removed, so the two cells may hold
                                    // different bombs.
                                    int count = 0;
                                    foreach (Vector2 pos in positions)
                                    {
                                        tile = (NormalBoardTile)boardData.TileList[(int)pos.y][(int)pos.x];
                                        if (tile.LayerCubeData[0] == null)
                                        {
                                            reShuffleList[pos] = bombList[0];
                                            tempPos.Remove(pos);
                                            bombList.Remove(reShuffleList[pos]);
                                            count++;
                                        }
                                        if (count == 2)
                                            break;
                                    }

                                }

                                // Bombs still unplaced go onto random movable cells that are still
                                // open.
                                Vector2 cell;
                                foreach (CubeType type in bombList)
                                {
                                    int cellIndex = rand.Next(tempPos.Count);
                                    cell = tempPos[cellIndex];
                                    reShuffleList[cell] = type;
                                    tempPos.RemoveAt(cellIndex);
                                }
                            }
                        }
                        else if (bomb.Count > 0 && bombList.Count >= 2)
                        {
                            // Pair branch: the first two bombs go onto the chosen pair and the
                            // rest onto random open cells; it runs only when every bomb can get
                            // its own cell.
                            int index = UnityEngine.Random.Range(0, bomb.Count);
                            List<NormalBoardTile> items = bomb[index];
                            if (bombList.Count <= tempPos.Count)
                            {
                                Vector2 cell;
                                int count = 0;
                                foreach (CubeType type in bombList)
                                {
                                    if (count < 2)
                                    {
                                        // The pair's PositionInBoard is used directly as the key
                                        // and removed from tempPos, so the final fill skips those
                                        // cells.
                                        reShuffleList[items[count].PositionInBoard] = type;
                                        tempPos.Remove(items[count].PositionInBoard);
                                        count++;
                                    }
                                    else
                                    {
                                        int cellIndex = rand.Next(tempPos.Count);
                                        cell = tempPos[cellIndex];
                                        reShuffleList[cell] = type;
                                        tempPos.RemoveAt(cellIndex);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No group or pair could be built here, so bombs are just scattered
                            // over random open cells.
                            Vector2 cell;
                            foreach (CubeType type in bombList)
                            {
                                int cellIndex = rand.Next(tempPos.Count);
                                cell = tempPos[cellIndex];
                                reShuffleList[cell] = type;
                                tempPos.RemoveAt(cellIndex);
                            }

                        }

                        // Every cell still in tempPos takes a random remaining normal type from
                        // tempCubes.
                        foreach (Vector2 pos in tempPos)
                        {
                            int index = rand.Next(tempCubes.Count);
                            reShuffleList[pos] = tempCubes[index];
                            tempCubes.RemoveAt(index);
                        }
                    }
                    else
                    {
                        // Neither a group nor a pair is possible: bombs and then normal cubes are
                        // placed at random, and the result may still have no hint.
                        Vector2 cell;
                        foreach (CubeType type in bombList)
                        {
                            int cellIndex = rand.Next(tempPos.Count);
                            cell = tempPos[cellIndex];
                            reShuffleList[cell] = type;
                            tempPos.RemoveAt(cellIndex);
                        }
                        foreach (Vector2 pos in tempPos)
                        {
                            int index = rand.Next(tempCubes.Count);
                            reShuffleList[pos] = tempCubes[index];
                            tempCubes.RemoveAt(index);
                        }
                    }
                }
                else
                {
                    // The permutation already has a hint, so the types now in the data are
                    // recorded as the target for every participating cell, pinned or not.
                    for (int col = 0; col < boardData.TileList[0].Count; col++)
                    {
                        for (int row = maxY - 1; row >= 0; row--)
                        {
                            if (boardData.TileList[row][col] is NormalBoardTile)
                            {
                                tile = (NormalBoardTile)boardData.TileList[row][col];

                                GenericCube midLayerCube = tile.LayerCubeData[1];
                                if (midLayerCube != null && midLayerCube.Type <= CubeType.COCO_DRAGON)
                                {
                                    if (midLayerCube.Type < CubeType.CUBETYPE_SIMPLE_BOMB1 || midLayerCube.Type > CubeType.CUBETYPE_SIMPLE_BOMB2)
                                    {
                                        reShuffleList[new Vector2(col, row)] = midLayerCube.Type;
                                    }
                                }
                            }
                        }
                    }
                }

                // delayTime adds up frame times across both apply passes, one frame per listed
                // cell, so the wait below only tops it up to about two seconds.
                float delayTime = 0;
                // First pass despawns the current middle cube of each listed free cell; pinned
                // cells keep their object. Both passes walk columns left to right and rows bottom
                // to top.
                for (int x = 0; x < boardData.TileList[0].Count; x++)
                {
                    for (int y = maxY - 1; y >= 0; y--)
                    {
                        if (reShuffleList.ContainsKey(new Vector2(x, y)))
                        {

                            tile = (NormalBoardTile)boardData.TileList[y][x];
                            GenericCube midLayerCube = tile.LayerCubeData[1];
                            if (tile.LayerCubeData[0] == null)
                            {
                                CubeManager.inst.DeSpawnCube(midLayerCube);
                            }
                            delayTime += Time.deltaTime;


                            yield return 0;
                        }
                    }
                }
                // Second pass spawns a cube of the recorded type in each free cell, and on a
                // pinned cell changes the existing cube's Type in place.
                for (int x = 0; x < boardData.TileList[0].Count; x++)
                {
                    for (int y = maxY - 1; y >= 0; y--)
                    {
                        if (reShuffleList.ContainsKey(new Vector2(x, y)))
                        {

                            tile = (NormalBoardTile)boardData.TileList[y][x];
                            if (tile.LayerCubeData[0] == null)
                            {
                                CubeManager.inst.SpawnCubeInTile(reShuffleList[new Vector2(x, y)], tile);
                            }
                            else
                            {
                                //trap error
                                if (tile.LayerCubeData[1] == null)
                                {
                                    Debug.Log("x : " + x + " y : " + y);
                                }
                                else
                                {
                                    tile.LayerCubeData[1].Type = reShuffleList[new Vector2(x, y)];
                                }
                            }


                            delayTime += Time.deltaTime;


                            // A simple bomb with a known countdown (not -1) of three or less plays
                            // BOMBSHAKE after placement.
                            if (tile.LayerCubeData[1].Type >= CubeType.CUBETYPE_SIMPLE_BOMB1 && tile.LayerCubeData[1].Type <= CubeType.CUBETYPE_SIMPLE_BOMB2)
                            {
                                if (CubeManager.inst.GetTimeBombCountDown(tile.LayerCubeData[1]) != -1 && CubeManager.inst.GetTimeBombCountDown(tile.LayerCubeData[1]) <= 3)
                                {
                                    CubeManager.inst.SetAnimState(ANIM_STATE.BOMBSHAKE, tile.LayerCubeData[1]);
                                }
                            }
                            yield return 0;
                        }
                    }
                }

                // Waits in steps of MAXRESET_CROSSCOUNT seconds until delayTime reaches 2; e.g. if
                // it held 0.5 and the passes took 1.4 s, it waits twice and ends at 2.4.
                while (delayTime < 2)
                {
                    delayTime += MAXRESET_CROSSCOUNT;
                    yield return new WaitForSeconds(MAXRESET_CROSSCOUNT);
                }
                // Clears two turn flags and posts SHUFFLE_FINISH to the PROCESS_BOARD state;
                // isShuffling is cleared last, so no new shuffle starts before that message is
                // queued.
                isUpdateHintLastMove = false;
                isSpawnChocolateNextTurn = false;

                MessageData msg = new MessageData();
                msg.To = (int)SceneManagerState.PROCESS_BOARD;
                msg.From = (int)SceneManagerState.PROCESS_BOARD;
                msg.EventType = (int)BOARD_EVENT.SHUFFLE_FINISH;
                SceneManager.inst.PushMessageData(msg);

                isShuffling = false;
            }
        }

        /// <summary>
        /// Generates line connection objects that 'draws' the line between touch path
        /// </summary>
        void GenerateConnectionLine()
        {
            // The container is looked up by name on each call; the pool is fetched once, then
            // parented and scaled under it.
            Transform parentRef = GameObject.Find("05_LinePath").transform;
            if (pathPool == null)
            {
                pathPool = PoolManager.Pools["LinePath"];
                pathPool.transform.parent = parentRef;
                pathPool.transform.localScale = Vector3.one;

            }
            // The container is rescaled by shareScale on every call.
            parentRef.localScale = new Vector3(shareScale, shareScale, 1);
            // Indicators are all removed first and recreated below only if the current length
            // still gives a valid chain-link objective, so they always follow the path length.
            DespawnAllChainLinkEffects();
            // Segments and anchors are created only for tiles that lack them, so repeated calls
            // add objects just for tiles appended since the last call.
            for (int j = 0; j < PathList.Count; j++)
            {

                if (PathList[j] is NormalBoardTile)
                {
                    if (PathList[j].LineConnectObject == null)
                    {
                        float x = PathList[j].TileSceneObject.position.x;
                        float y = PathList[j].TileSceneObject.position.y;
                        float z = (6); //-10 is nearest point from camera, so 6 will make it to be middle , whuch is what we want!
                        Vector3 position = new Vector3(x, y, z);
                        // The last tile gets no segment, because each segment points from tile j
                        // to tile j+1.
                        if (j < PathList.Count - 1)
                        {
                            Transform newPath = pathPool.Spawn(LinePrefab, position, Quaternion.identity);
                            newPath.parent = parentRef;
                            // The spawn z is replaced by linePathZPos right away.
                            newPath.position = new Vector3(newPath.position.x, newPath.position.y, linePathZPos);
                            tk2dAnimatedSprite anim = newPath.GetComponent<tk2dAnimatedSprite>();
                            //choose animation play here, by type.

                            if (anim != null)
                            {
                                // A normal colour up to CUBETYPE_NORMAL_GEM_6 plays the clip named
                                // after that enum value, -1 plays "Rainbow", and any other value
                                // leaves the sprite's animation unchanged.
                                if (CheckCubeTypeInPathList() != -1 && CheckCubeTypeInPathList() <= (int)CubeType.CUBETYPE_NORMAL_GEM_6) //normal color
                                {
                                    anim.Play(((CubeType)CheckCubeTypeInPathList()).ToString());
                                }
                                else if (CheckCubeTypeInPathList() == -1) //combobomb
                                {
                                    anim.Play("Rainbow");
                                }

                            }

                            // A smaller row index is treated as up on screen: from (2,3) to (3,2)
                            // the next tile is right and up, giving dz 45. If both positions were
                            // equal, dz would stay 0.
                            Vector3 rotation = new Vector3(0, 0, 0);
                            float dz = 0;
                            newPath.localScale = Vector3.one;
                            //we need to rotate the sprite to connect them together
                            if (PathList[j].PositionInBoard.x < (PathList[j + 1]).PositionInBoard.x) //next block is on the right
                            {
                                if (PathList[j].PositionInBoard.y > (PathList[j + 1]).PositionInBoard.y)
                                {
                                    //rotate 45 -> top right direction
                                    dz = 45f;


                                }
                                else if (PathList[j].PositionInBoard.y < (PathList[j + 1]).PositionInBoard.y)
                                {
                                    //rotate 315 -> botton right direction
                                    dz = 315f;


                                }
                                else
                                {
                                    //same height
                                    dz = 0f;


                                }
                            }
                            else if (PathList[j].PositionInBoard.x > (PathList[j + 1]).PositionInBoard.x) //next block is on the left
                            {
                                if (PathList[j].PositionInBoard.y > (PathList[j + 1]).PositionInBoard.y)
                                {
                                    //rotate 135 -> top left direction
                                    dz = 135f;


                                }
                                else if (PathList[j].PositionInBoard.y < (PathList[j + 1]).PositionInBoard.y)
                                {
                                    //rotate 225 -> bottom left direction
                                    dz = 225f;


                                }
                                else
                                {
                                    //same height
                                    dz = 180f;


                                }
                            }
                            else if (PathList[j].PositionInBoard.x == (PathList[j + 1]).PositionInBoard.x) //next block is on the same line
                            {
                                if (PathList[j].PositionInBoard.y > (PathList[j + 1]).PositionInBoard.y)
                                {
                                    //rotate 90 -> top direction
                                    dz = 90f;


                                }
                                else if (PathList[j].PositionInBoard.y < (PathList[j + 1]).PositionInBoard.y)
                                {
                                    //rotate 270 -> bottom direction
                                    dz = 270f;
                                }
                            }

                            newPath.Rotate(new Vector3(0, 0, dz));
                            // Diagonal segments are stretched by 1.414, about the square root of
                            // 2, along x so they span the longer gap between diagonal tile
                            // centres.
                            if (dz == 45f || dz == 135f || dz == 225f || dz == 315f)
                            {
                                newPath.localScale = new Vector3(1.414f * newPath.localScale.x, 1 * newPath.localScale.y, 1 * newPath.localScale.z);
                            }
                            // Storing the segment on the tile lets later calls skip it and lets
                            // TrimTilePathAt despawn it.
                            PathList[j].LineConnectObject = newPath;
                        }
                    }




                    // A tile gets its anchor once; the sound plays at that moment and uses the
                    // whole path length, not j.
                    if (PathList[j].LineAnchorObject == null && PathList.Count > 0)
                    {
                        // A one-tile path plays the pumpkin select sound for pumpkin types and the
                        // draw-start sound otherwise.
                        if (PathList.Count == 1)
                        {
                            if (IsPumpkinType(PathList[0].LayerCubeData[1].Type))
                                AudioManager.inst.PlayBoardSfx(BOARD_SFX.PUMPKIN_SELECT, 0f);
                            else
                                AudioManager.inst.PlayBoardSfx(BOARD_SFX.DRAWSTART, 0f);
                        }
                        if (PathList.Count > 1)
                        {

                            // This needs BOARD_SFX values for path lengths to be consecutive from
                            // PATH2CUBE. For example, a length of 4 plays PATH2CUBE + 2, PATH4CUBE.
                            // Lengths above NoOfCubeComboColorBomb play PATHCOMBOBOMB.
                            int soundEnum = (int)BOARD_SFX.PATH2CUBE + PathList.Count - 2;
                            if (PathList.Count > NoOfCubeComboColorBomb)
                            {
                                soundEnum = (int)BOARD_SFX.PATHCOMBOBOMB;
                            }
                            AudioManager.inst.PlayBoardSfx((BOARD_SFX)soundEnum, 0f);
                        }

                        // The anchor is spawned at z -12 and then moved to linePathZPos like the
                        // segments.
                        float x = PathList[j].TileSceneObject.position.x;
                        float y = PathList[j].TileSceneObject.position.y;
                        float z = -12;
                        Vector3 position = new Vector3(x, y, z);
                        Transform lineAnchor = pathPool.Spawn(LineAnchorPrefab, position, Quaternion.identity);
                        lineAnchor.localScale = Vector3.one;
                        lineAnchor.position = new Vector3(lineAnchor.position.x, lineAnchor.position.y, linePathZPos);
                        lineAnchor.parent = parentRef;
                        PathList[j].LineAnchorObject = lineAnchor;
                    }

                    // Indicators are spawned on every tile while the current length gives a valid
                    // objective, shrunk to 0.6 scale.
                    if (PathList[j].LineChainLinkIndicatorObject == null && PathList.Count > 0)
                    {
                        bool showIndicator = CheckValidChainLinkObjective(PathList.Count) >= 0;
                        if (showIndicator)
                        {
                            float x = PathList[j].TileSceneObject.position.x;
                            float y = PathList[j].TileSceneObject.position.y;
                            float z = -12;
                            Vector3 position = new Vector3(x, y, z);
                            Transform lineIndicatorObj = pathPool.Spawn(ChainLinkIndicatorPrefab, position, Quaternion.identity);
                            lineIndicatorObj.localScale = new Vector3(0.6f, 0.6f, 1);
                            lineIndicatorObj.position = new Vector3(lineIndicatorObj.position.x, lineIndicatorObj.position.y, linePathZPos);
                            lineIndicatorObj.parent = parentRef;
                            PathList[j].LineChainLinkIndicatorObject = lineIndicatorObj;

                        }
                    }
                }

            }
            // Anchors and indicators are never both visible: anchors are hidden whenever the
            // length gives a valid chain-link objective.
            bool showChainLinkIndicator = CheckValidChainLinkObjective(PathList.Count) >= 0;

            if (showChainLinkIndicator)
                ShowLineAnchor(false);// either line anchor or chainlink effect
            else
                ShowLineAnchor(true);
        }
        void DespawnAllChainLinkEffects()
        {
            // Returns every tile's chain-link indicator to the pool and clears the reference; the
            // write goes through a NormalBoardTile cast, so each tile in PathList must be one.
            if (PathList.Count < 1)
                return;
            foreach (GenericBoardTileData tileData in PathList)
            {
                if (tileData.LineChainLinkIndicatorObject != null)
                {
                    pathPool.Despawn(tileData.LineChainLinkIndicatorObject);
                    ((NormalBoardTile)tileData).LineChainLinkIndicatorObject = null;

                }
            }
        }
        void ShowLineAnchor(bool show)
        {
            // Only toggles the anchors' active state, keeping them spawned so they can be shown
            // again.
            if (PathList.Count < 1)
                return;
            foreach (GenericBoardTileData tileData in PathList)
            {
                if (tileData.LineAnchorObject != null)
                {
                    tileData.LineAnchorObject.gameObject.SetActive(show);

                }
            }
        }
        /// <summary>
        /// Trims the Tile data in the connection path from a Tile Data
        /// </summary>
        /// <param name="tile">Specified Tile Data</param>
        void TrimTilePathAt(GenericBoardTileData tile)
        {
            // One walk over PathList: tiles after the target lose anchors and indicators (tested
            // before trimPos is set, so the target keeps its own), while the target and later
            // tiles lose segments, since the target's segment pointed at a tile being cut.
            if (PathList != null)
            {
                int pSize = PathList.Count - 1;
                int trimPos = -1;


                for (int i = 0; i < PathList.Count; i++)
                {
                    if (trimPos != -1) //remove anchors and indicators after the trim point
                    {
                        if (PathList[i].LineAnchorObject != null)
                        {
                            pathPool.Despawn(PathList[i].LineAnchorObject);
                            ((NormalBoardTile)PathList[i]).LineAnchorObject = null;

                        }
                        if (PathList[i].LineChainLinkIndicatorObject != null)
                        {
                            pathPool.Despawn(PathList[i].LineChainLinkIndicatorObject);
                            ((NormalBoardTile)PathList[i]).LineChainLinkIndicatorObject = null;
                        }
                    }
                    // Tiles are matched by PositionInBoard; if none matches, trimPos stays -1 and
                    // the path is left unchanged.
                    if (PathList[i].PositionInBoard == tile.PositionInBoard)
                    {
                        trimPos = i;
                        lastPathtilePosition = PathList[i].PositionInBoard;
                    }

                    if (trimPos != -1)
                    {
                        if (PathList[i].LineConnectObject != null)
                        {
                            pathPool.Despawn(PathList[i].LineConnectObject);
                            ((NormalBoardTile)PathList[i]).LineConnectObject = null;
                        }
                    }
                }
                if (trimPos != -1)
                {
                    // Keeps indices 0..trimPos. Example: five tiles with the target at index 1
                    // give lastIndex 4 and trimCount 3, so RemoveRange(2, 3) leaves two tiles.
                    int lastIndex = PathList.Count - 1;
                    int trimCount = lastIndex - trimPos;
                    PathList.RemoveRange(trimPos + 1, trimCount);

                    // Preview and bomb-sequence state built for the longer path is cleared,
                    // _currentCubeType is reset, and ProcessDraw rebuilds it all for the trimmed
                    // path.
                    TileDrawRadiantList.Clear();
                    TilePathBombNoneSequenceList.Clear();
                    TilePathBombSequenceList.Clear();
                    ResetChangingCube();
                    TempStartTileBlast = null;

                    AllBlastListForCheck.Clear();
                    TempBombSequencePool = null;
                    //Clear preview

                    _currentCubeType = -1;
                    ProcessDraw();
                }




            }
        }


        bool CheckAddTileDataToTilePath(GenericBoardTileData tile)
        {
            // Returns whether tile may be appended to PathList; a null PathList skips every check
            // and returns true.
            bool isFree = true;
            if (PathList != null)
            {

                // A tile already on the path is rejected and isAddNewTile is cleared.
                foreach (GenericBoardTileData item in PathList)
                {
                    if (item.PositionInBoard == tile.PositionInBoard)
                    {
                        isFree = false;
                        isAddNewTile = false;
                        return isFree;
                    }

                }

                GenericCube cube = ((NormalBoardTile)tile).LayerCubeData[1];


                // A tile with no middle cube can never be added.
                if (cube == null)
                {
                    isFree = false;
                    return isFree;
                }


                // With an empty path and the removal booster active, only cubes IsSlashableCube
                // accepts can start, and the remaining rules are skipped.
                if (PathList.Count == 0 && isRemoveingCubeBooster)
                {
                    if (CubeManager.IsSlashableCube(cube.Type))
                    {
                        return isFree = true;
                    }
                    else
                    {
                        return isFree = false;
                    }
                }


                // A tile with a layer-0 object cannot start a path, but may still be appended to
                // one.
                if (PathList.Count == 0 && tile.LayerCubeData[0] != null)
                {
                    return isFree = false;

                }
                // Types above CHANGING_BOMB are never accepted; an empty path that passes all of
                // the checks above accepts the tile.
                if (cube.Type > CubeType.CUBETYPE_CHANGING_BOMB)
                {
                    return isFree = false;
                }
                if (PathList.Count > 0 && (NormalBoardTile)PathList[0] != null && tile.LayerCubeData[1] != null)
                {
                    // A cube still moving under its transition cannot be added until it settles.
                    if (tile.LayerCubeData[1].SceneObject != null)
                    {
                        Transition tran = tile.LayerCubeData[1].SceneObjectTransition;
                        if (AnimationDriver.IsMoving(tran))
                        {
                            isFree = false;
                            return isFree;
                        }
                    }

                    NormalBoardTile first = (NormalBoardTile)PathList[0];

                    NormalBoardTile addNext = (NormalBoardTile)tile;
                    NormalBoardTile last = (NormalBoardTile)PathList[PathList.Count - 1];
                    CubeType firstCube = first.LayerCubeData[1].Type;
                    // firstCube is normalised below into the type the path must match;
                    // pathCubeType keeps the first cube's raw type for the bomb rules.
                    CubeType pathCubeType = first.LayerCubeData[1].Type;
                    CubeType currentType = addNext.LayerCubeData[1].Type;


                    int maxUnlockLevel = UserInfoManager.UserInfo.GetLastUnlockedLevel(true);

                    //only a neighbour of the last tile can be added
                    float distance = Mathf.Pow(last.PositionInBoard.x - addNext.PositionInBoard.x, 2) + Mathf.Pow(last.PositionInBoard.y - addNext.PositionInBoard.y, 2);
                    // Squared distance 1 is an orthogonal step and 2 a diagonal; (2,2) to (4,2)
                    // gives 4 and is rejected.
                    if (distance > 2)
                    {
                        isFree = false;
                        return isFree;
                    }

                    // Bomb-to-bomb rules apply only when the last unlocked level is above 3 or the
                    // current level's id is 3, and the path starts with a bomb in
                    // DOUBLE_BOMB1..CHANGING_BOMB.
                    if ((maxUnlockLevel > 3 || GameSceeneManager.inst.CurrentLevelData.id == 3) &&
                        pathCubeType >= CubeType.CUBETYPE_DOUBLE_BOMB1 && pathCubeType <= CubeType.CUBETYPE_CHANGING_BOMB
                        )
                    {
                        //Only allow bomb types to connect with bomb types
                        if (PathList.Count == 1)
                        {
                            // A bomb as second tile is accepted at once; a non-bomb falls through
                            // to the colour rules below.
                            if (currentType >= CubeType.CUBETYPE_DOUBLE_BOMB1 && currentType <= CubeType.CUBETYPE_CHANGING_BOMB) //only allow bomb type to connected with bomb type
                            {
                                return isFree;
                            }
                        }

                        //When the first two cubes are bombs, allow only bombs of the same group or color bomb combos
                        else if (PathList.Count > 1 && ((NormalBoardTile)PathList[1]).LayerCubeData[1].Type >= CubeType.CUBETYPE_DOUBLE_BOMB1 && ((NormalBoardTile)PathList[1]).LayerCubeData[1].Type <= CubeType.CUBETYPE_CHANGING_BOMB)//allow connect bomb with bomb
                        {
                            // After two bombs: two colour bombs reject any further tile; two other
                            // bombs must map to the same normal type; a colour bomb second rejects
                            // a colour bomb third. Cases that pass continue to the colour check.
                            if (pathCubeType == CubeType.ColorBomb)
                            {
                                if (((NormalBoardTile)PathList[1]).LayerCubeData[1].Type == CubeType.ColorBomb)
                                {
                                    isFree = false;
                                    return isFree;
                                }
                            }
                            else if (((NormalBoardTile)PathList[1]).LayerCubeData[1].Type != CubeType.ColorBomb)
                            {
                                if (CubeManager.ChangeBombTypeToNormal(pathCubeType) != CubeManager.ChangeBombTypeToNormal(((NormalBoardTile)PathList[1]).LayerCubeData[1].Type))
                                {
                                    //is not in same typ group (simple bomb & double bomb)
                                    isFree = false;
                                    return isFree;
                                }
                            }
                            else if (currentType == CubeType.ColorBomb)
                            {
                                //third cube cannot be color bomb.
                                isFree = false;
                                return isFree;
                            }
                        }

                    }
                    // Bombs from SIMPLE_BOMB1 up to but not including CHANGING_BOMB are reduced to
                    // their normal type before comparison.
                    if (firstCube >= CubeType.CUBETYPE_SIMPLE_BOMB1 && firstCube < CubeType.CUBETYPE_CHANGING_BOMB)
                    {
                        firstCube = CubeManager.ChangeBombTypeToNormal(firstCube);
                    }

                    // A colour-bomb start takes the added tile's type for the second tile, so the
                    // check below passes; later it uses the last tile's normalised type when
                    // CheckCubeTypeInPathList finds a colour, and stays ColorBomb otherwise.
                    if (firstCube == CubeType.ColorBomb)
                    {
                        if (PathList.Count == 1)
                        {
                            firstCube = cube.Type;
                        }
                        else
                        {
                            int normalType = CheckCubeTypeInPathList();
                            if (normalType != -1)
                            {
                                firstCube = PathList[PathList.Count - 1].LayerCubeData[1].Type;
                                if (firstCube >= CubeType.CUBETYPE_SIMPLE_BOMB1 && firstCube < CubeType.CUBETYPE_CHANGING_BOMB)
                                {
                                    firstCube = CubeManager.ChangeBombTypeToNormal(firstCube);
                                }
                            }
                        }
                    }

                    // An adjacent colour bomb is accepted without any colour match.
                    if ((tile.LayerCubeData[1].Type == CubeType.ColorBomb))
                    {
                        NormalBoardTile last2 = (NormalBoardTile)PathList[PathList.Count - 1];
                        float distance2 = Mathf.Pow(last2.PositionInBoard.x - addNext.PositionInBoard.x, 2) + Mathf.Pow(last2.PositionInBoard.y - addNext.PositionInBoard.y, 2);
                        if (distance2 > 2)
                        {
                            isFree = false;
                        }
                        return isFree;
                    }
                    //check type
                    if (addNext.LayerCubeData[1].Type != firstCube && CubeManager.CheckBombSameType(addNext.LayerCubeData[1].Type, firstCube) == false) //if not same color
                    {
                        // The tile differs from firstCube and CheckBombSameType does not pair
                        // them, so it is rejected and isAddNewTile is cleared as for a duplicate.
                        isFree = false;

                        isAddNewTile = false;
                        return isFree;
                    }
                }
            }
            return isFree;
        }





        void UpdateMoveMent()
        {
            // Order matters: columns are scanned first, listeners run only while
            // isCubeHasbeenDestroy is false, landing feedback follows, and queued bombs are
            // processed only when isDelayForBombSequence is false.
            ScanBoardColumn();


            if (!isCubeHasbeenDestroy)
            {
                if (OnUpdateMovement != null)
                {
                    OnUpdateMovement();
                }
            }

            CheckCubeAnimDrop();
            if (isDelayForBombSequence == false)
            {
                if (ProcessBombList.Count != 0) //If element in the list, process it
                {
                    ProcessBombSequence();
                }
            }

        }


        /// <summary>
        /// Check the cube is drop done -- to play animation
        /// </summary>
        void CheckCubeAnimDrop()
        {
            // Removals are gathered and applied after the loop, because changing cubeAnimList
            // inside foreach would throw.
            List<GenericCube> removeList = new List<GenericCube>();
            bool isBlip = false;

            int cubeCount = 0;
            foreach (GenericCube cube in cubeAnimList)
            {
                // Null, objectless or inactive cubes are dropped with no animation or sound.
                if (cube == null) //can be detected as inactive bc of despawn
                {
                    removeList.Add(cube);
                    continue;
                }

                if (cube.SceneObject == null)
                {
                    removeList.Add(cube);
                    continue;
                }

                if (!cube.SceneObject.gameObject.activeInHierarchy || !cube.SceneObject.gameObject.activeSelf)
                {
                    removeList.Add(cube);
                    continue;
                }

                Transition tran = cube.SceneObjectTransition;
                // A cube whose transition has stopped has landed: it leaves the list and plays
                // BOMBSHAKE if it is a simple bomb with countdown three or less, BOUNCE otherwise.
                if (!AnimationDriver.IsMoving(tran))
                {
                    removeList.Add(cube);

                    if (cube.Type >= CubeType.CUBETYPE_SIMPLE_BOMB1 && cube.Type <= CubeType.CUBETYPE_SIMPLE_BOMB2 && CubeManager.inst.GetTimeBombCountDown(cube) <= 3)
                    {
                        CubeManager.inst.SetAnimState(ANIM_STATE.BOMBSHAKE, cube);
                    }
                    else
                    {
                        CubeManager.inst.SetAnimState(ANIM_STATE.BOUNCE, cube);
                    }
                    isBlip = true;
                    cubeCount++;
                }

            }

            // One fall sound per call: four cubes landing in the same call play FALL_MULTI once,
            // three or fewer play FALL_SINGLE.
            if (isBlip)
            {
                if (cubeCount > 3)
                {
                    AudioManager.inst.PlayBoardSfx(BOARD_SFX.FALL_MULTI, 0);
                }
                else
                {
                    AudioManager.inst.PlayBoardSfx(BOARD_SFX.FALL_SINGLE, 0);
                }
            }

            // Except builds a new list of the remaining cubes and, using set semantics, also drops
            // repeated entries.
            cubeAnimList = cubeAnimList.Except(removeList).ToList();
        }


        /// <summary>
        /// Generates a set of cube sequences according to the target column
        /// </summary>
        /// <param name="column">Target column</param>
        /// <param name="newCubeList">Spawned cube sequence (CubeType)</param>
        void GenerateDropDown(int column, List<CubeType> newCubeList)
        {

            // Forwards the column and sequence to every controller; with no controller list
            // nothing is generated.
            if (dropDownControllers != null)
            {
                foreach (DropDownController ddcInCol in dropDownControllers)
                {
                    ddcInCol.GenerateDropDown(column, newCubeList);
                }
            }
        }

    }
}

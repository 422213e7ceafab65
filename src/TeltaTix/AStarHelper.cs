/*
 * Finds paths on a grid of single-digit cells and converts cells to and from Unity positions. The
 * three-argument constructor or InitMapInfo fills R from a digit string. FindWay runs a
 * four-direction A* search, and FindWayForRoad runs an eight-direction search over cells holding
 * neither 0 nor 1. Both searches share this instance's Open_List and Close_List, so each search
 * replaces the previous one's state. FindWayForAll picks waypoints with IsHaveBlueCube and
 * GetMinDistanceToRoad, which hand results over through the static pointList and distanceStack,
 * then joins straight walks from FindRedCubeWay with search segments. Cells are read as R[x, y],
 * with x as the first index and y as the second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace TeltaTix
{
    /// <summary>
    /// 这个是一个具体的路点，也是一个节点
    /// </summary>
    public class StarPoint
    {
        ///**************这几个数据地图是以左上角为原点（0,0） x坐标向右，y坐标向下。和平常的坐标系不同****************/

        /// <summary>
        /// 这个地点相对于原点的 x 坐标
        /// </summary>
        public int y;

        /// <summary>
        /// 这个地点相对于原点的 y 坐标
        /// </summary>
        public int x;

        /// <summary>
        /// 该地点距离出发点 的距离
        /// </summary>
        public int G;

        /// <summary>
        /// 该节点距离终点的距离
        /// </summary>
        public int H;

        /// <summary>
        /// 楼层 根据具体的数据判断
        /// </summary>
        public int floor;

        /// <summary>
        /// 判断该节点的父节点
        /// </summary>
        public StarPoint father;

        /// <summary>
        /// Leaves x, y, G, H and floor at 0 and father null; callers set the fields directly.
        /// </summary>
        public StarPoint() { }

        public StarPoint(int x0, int y0)
        { x = x0; y = y0; }

        /// <summary>
        /// floor is not set here and stays 0.
        /// </summary>
        public StarPoint(int x0, int y0, int G0, int H0, StarPoint F)
        {
            this.x = x0;
            this.y = y0;
            this.G = G0;
            this.H = H0;
            this.father = F;
        }

    }
    /// <summary>
    /// 静态的寻路类
    /// </summary>
    public class AStarHelper
    {

        /// <summary>
        /// 可以通行的列表
        /// </summary>
        public List<StarPoint> Open_List = new List<StarPoint>();

        /// <summary>
        /// 已经搜索过的列表
        /// </summary>
        public List<StarPoint> Close_List = new List<StarPoint>();


        public List<StarPoint> recordStartPointList = new List<StarPoint>();

        /// <summary>
        /// Size of R's first dimension, which bounds x; height bounds y, the second index.
        /// </summary>
        public int wihth;

        public int height;

        // 这个是地图的信息
        private byte[,] R;

        /// <summary>
        /// Leaves R null, so InitMapInfo must run before any search, window scan or map print,
        /// since each of them indexes R.
        /// </summary>
        public AStarHelper() { }

        /// <summary>
        /// When set, a cell holding 2 costs 10 for a straight step or 14 for a diagonal one,
        /// instead of 100 or 140, both in GetG and in the open-list updates.
        /// </summary>
        public bool isWalkRoad = false;
        public bool IsOnlyWalkBlue = false;

        public float distance;
        /// <summary>
        /// 给出地图的具体信息
        /// </summary>
        /// <param name="wid">地图的宽度</param>
        /// <param name="hei">地图的高度</param>
        /// <param name="pointInfos">地图的信息</param>
        public AStarHelper(int wid, int hei, string pointInfos)
        {
            Open_List = new List<StarPoint>();
            Close_List = new List<StarPoint>();

            recordStartPointList = new List<StarPoint>();

            wihth = wid;
            height = hei;
            R = new byte[wid, hei];

            // Each character is one cell read as a decimal digit, in x-major order: cell (x, y)
            // comes from index x * hei + y, so with hei 4, cell (2, 1) reads character 9. A string
            // shorter than wid * hei throws here, and a non-digit character makes byte.Parse
            // throw.
            for (int i = 0; i < wihth; i++)
            {
                for (int j = 0; j < hei; j++)
                {
                    R[i, j] = byte.Parse(pointInfos[i * hei + j].ToString());
                }
            }
        }

        #region 单例~
        private static AStarHelper instances = null;

        /// <summary>
        /// Created lazily with the parameterless constructor, so the shared instance has no map
        /// until InitMapInfo is called on it.
        /// </summary>
        public static AStarHelper Instances
        {
            get
            {
                if (instances == null)
                {
                    instances = new AStarHelper();
                }
                return instances;
            }
        }
        #endregion

        /// <summary>
        /// 给出地图的具体信息~
        /// </summary>
        /// <param name="wid">这个是地图的宽度</param>
        /// <param name="hei">这个是地图的高度</param>
        /// <param name="pointInfos">这个是地图的每点的信息</param>
        public void InitMapInfo(int wid, int hei, string pointInfos)
        {
            // Only the size and R are replaced; Open_List, Close_List and the flags keep their
            // contents until the next search clears the lists.
            wihth = wid;
            height = hei;
            R = new byte[wid, hei];

            // A string too short for wid * hei cells leaves every cell 0 rather than reading part
            // of a map; characters past wid * hei are ignored.
            if (pointInfos.Length >= wid * hei)
            {
                for (int i = 0; i < wihth; i++)
                {
                    for (int j = 0; j < hei; j++)
                    {
                        R[i, j] = byte.Parse(pointInfos[i * hei + j].ToString());
                    }
                }
            }
            else
            {
                for (int i = 0; i < wihth; i++)
                {
                    for (int j = 0; j < hei; j++)
                    {
                        R[i, j] = 0;
                    }
                }
            }
        }


        /// <summary>
        /// 这个方法是寻找路线的最低的F值 ！这个返回的点应该是路径点的起始点~~
        /// </summary>
        /// <returns></returns>
        private StarPoint GetMinFFromOpenList()
        {
            StarPoint p = null;
            // Scans linearly for the lowest F = G + H. The strict comparison keeps the earliest
            // entry on ties, so list order decides between equal candidates. Returns null on an
            // empty list.
            foreach (StarPoint pb in Open_List)
            {
                if (p == null || p.G + p.H > pb.G + pb.H)
                {
                    p = pb;
                }
            }
            return p;
        }

        /// <summary>
        /// 判断这个点是否存在close列表
        /// </summary>
        /// <param name="_x">这个X是点的x</param>
        /// <param name="_y">这个Y是点的y</param>
        /// <returns></returns>
        private bool IsInCloseList(int _x, int _y)
        {
            // The R[_x, _y] == 1 test sits inside the loop, so it counts only while Close_List has
            // an entry. CheckP8, its caller, runs after FindWay has closed the current node, so a
            // cell holding 1 is then always reported as closed and never enters the open list.
            foreach (StarPoint p in Close_List)
            {
                if ((p.x == _x && p.y == _y) || R[_x, _y] == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断这个点是否在Open列表记录
        /// </summary>
        /// <param name="_x">这个点的x坐标</param>
        /// <param name="_y">这个点的y坐标</param>
        /// <returns></returns>
        private bool IsInOpenList(int _x, int _y)
        {
            foreach (StarPoint p in Open_List)
            {
                if (p.x == _x && p.y == _y)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 从Open列表中找出这个点返回
        /// </summary>
        /// <param name="_x">这个点的x坐标</param>
        /// <param name="_y">这个点的y坐标</param>
        /// <returns></returns>
        private StarPoint GetPointFromOpenList(int _x, int _y)
        {
            // Returns the first node with matching coordinates, or null when none is open.
            foreach (StarPoint p in Open_List)
            {
                if (p.x == _x && p.y == _y)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// 计算G值
        /// </summary>
        /// <param name="p">这个是点的坐标</param>
        /// <returns></returns>
        private int GetG(StarPoint p)
        {
            // The start node has no father and costs nothing.
            if (p.father == null)
            {
                return 0;
            }

            // A step that shares x or y with its father is straight and costs 100 on an ordinary
            // cell; any other step is diagonal and costs 140. Example: with a father G of 200, a
            // straight step onto a cell holding 2 with isWalkRoad set gives 210, and a diagonal
            // step onto a cell holding 3 gives 340.
            if (p.x == p.father.x || p.y == p.father.y)
            {

                if (isWalkRoad)
                {
                    if (R[p.x, p.y] == 1)
                    {
                        return p.father.G + 100000000;
                    }
                    else if (R[p.x, p.y] == 2)
                    {
                        return p.father.G + 10;
                    }
                    else
                    {
                        return p.father.G + 100;
                    }
                }
                else
                {
                    if (R[p.x, p.y] == 1)
                    {
                        return p.father.G + 100000000;
                    }
                    else
                    {
                        return p.father.G + 100;
                    }
                }
            }
            else
            {

                if (isWalkRoad)
                {
                    if (R[p.x, p.y] == 1)
                    {
                        return p.father.G + 140000000;
                    }
                    else if (R[p.x, p.y] == 2)
                    {
                        return p.father.G + 14;
                    }
                    else
                    {
                        return p.father.G + 140;
                    }
                }
                else
                {
                    if (R[p.x, p.y] == 1)
                    {
                        return p.father.G + 140000000;
                    }
                    else
                    {
                        return p.father.G + 140;
                    }
                }
            }
        }

        /// <summary>
        /// 计算H值
        /// </summary>
        /// <param name="p">要检测点的值</param>
        /// <param name="pb">终点</param>
        /// <returns></returns>
        private int GetH(StarPoint p, StarPoint pb)
        {
            // Manhattan distance in whole cells. Because G grows by 100 per ordinary step, a node
            // 5 cells from the goal adds only 5 to F, so the ranking in GetMinFFromOpenList
            // depends mostly on G.
            return Mathf.Abs(p.x - pb.x) + Mathf.Abs(p.y - pb.y);
        }


        /// <summary>
        /// 这个方法是判断点是否合法
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        private bool CheckPointIsRight(StarPoint sp)
        {
            //首先判断下标是否合法
            if (R.GetLength(0) <= sp.y || R.GetLength(1) <= sp.x)
            {
                return true;
            }

            //判断是否可以走
            if (R[sp.x, sp.y] == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 这是对周围点的 8 个方向进行搜寻判断。。。通过算法判断最路线的路径点序列~~~
        /// </summary>
        /// <param name="p0">最初的出发点</param>
        /// <param name="map">地图</param>
        /// <param name="pa"></param>
        /// <param name="pb">对应的路径点的  下一个路点</param>
        private void CheckP8(StarPoint p0, byte[,] map, StarPoint pa, ref StarPoint pb)
        {
            // Scans the 3x3 block around p0 but keeps only the four straight neighbours, so
            // FindWay paths never move diagonally. A neighbour already open gets p0 as its father
            // only when the cost through p0 is lower; a new neighbour is created with GetG and
            // GetH and appended.
            for (int i = p0.x - 1; i <= p0.x + 1; i++)
            {
                for (int j = p0.y - 1; j <= p0.y + 1; j++)
                {
                    //判断下坐标是否合法
                    if (!(i >= 0 && i < this.wihth && j >= 0 && j < this.height))
                        continue;

                    //排除出发点自身
                    if (i == p0.x && j == p0.y)
                        continue;

                    //排除出发点的斜线路线
                    if (p0.x != i && p0.y != j)
                        continue;

                    //排除在_closeList里面的点
                    if (IsInCloseList(i, j))
                        continue;

                    //判断在不在_OpenList表
                    if (IsInOpenList(i, j))
                    {

                        //计算出来距离
                        StarPoint cl = GetPointFromOpenList(i, j);
                        int g = 0;
                        //如果是上下左右的点
                        if (p0.x == cl.x || p0.y == cl.y)
                        {

                            if (isWalkRoad)
                            {
                                if (map[i, j] == 1)
                                {
                                   g= p0.G + 1000000;
                                }
                                if (map[i, j] == 2)
                                {
                                    g =  p0.G + 10;
                                }
                                else
                                {
                                    g =  p0.G + 100;
                                }
                            }
                            else
                            {
                                if (map[i, j] == 1)
                                {
                                    g = p0.G + 1000000;
                                }
                                else
                                {
                                    g= p0.G + 100;
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }





                        // Removing and re-adding moves the improved node to the end of Open_List,
                        // so on an F tie GetMinFFromOpenList prefers nodes listed before it.
                        if (g < cl.G)
                        {
                            Open_List.Remove(cl);
                            cl.father = p0;
                            cl.G = g;
                            Open_List.Add(cl);
                        }
                    }
                    else
                    {
                        //当前不在open表，则需要判断是不是合法路标。
                        //因为上下左右不会越界,只需判断这个坐标是否为障碍物

                        StarPoint PP = new StarPoint();
                        // pb only feeds the H estimate; FindWay detects the goal once a node with
                        // pb's coordinates lands in Open_List.
                        PP.x = i;
                        PP.y = j;
                        PP.father = p0;
                        PP.G = GetG(PP);
                        PP.H = GetH(PP, pb);
                        Open_List.Add(PP);
                    }
                }
            }
        }

        /// <summary>
        /// 寻路的算法
        /// </summary>
        /// <param name="pa">起点</param>
        /// <param name="pb">终点</param>
        /// <returns></returns>
        public List<StarPoint> FindWay(StarPoint pa, StarPoint pb)
        {

            // Both lists are instance state shared by every search method, so this discards the
            // previous search, including the Close_List that calcPoint draws.
            Open_List.Clear();
            Close_List.Clear();

            //将开始点放入Open列表
            Open_List.Add(pa);

            // The loop stops as soon as a node at pb's coordinates enters Open_List, before that
            // node is expanded, so the goal's father is the node whose expansion first reached it.
            // The loop also stops when Open_List empties, meaning pb cannot be reached.
            while (!IsInOpenList(pb.x, pb.y) && Open_List.Count != 0)
            {


                //获取Open列表F值最小的值
                StarPoint p = GetMinFFromOpenList();

                if (p == null)
                {
                    return null;
                }


                //从Open列表中移除，并将其放进Close列表
                Open_List.Remove(p);
                Close_List.Add(p);

                //将其周围的点放进open列表，如果周围的有终点了，就直接返回当前结果
                CheckP8(p, this.R, pa, ref pb);
            }

            List<StarPoint> list = new List<StarPoint>();
            // Returns null when no node ever reached the goal.
            StarPoint ps = GetPointFromOpenList(pb.x, pb.y);
            if (ps == null)
            {
                return null;
            }

            // Walks fathers back from the goal and inserts each at the front, so the list runs
            // from pa to the goal's father and leaves out the goal itself. Example: pa, A, goal
            // gives [pa, A]; pa at pb's own coordinates gives an empty list, because the goal node
            // is pa and has no father. pa must arrive with father null, or the walk continues past
            // it.
            while (ps.father != null)
            {
                ps = ps.father;
                list.Insert(0, ps);
            }
            return list;
        }

        /// <summary>
        /// 判断这个点是否存在close列表
        /// </summary>
        /// <param name="_x">这个是点的x下标</param>
        /// <param name="_y">这个是点的y下标</param>
        /// <returns></returns>
        private bool IsInCloseListForRoad(int _x, int _y)
        {
            // Works like IsInCloseList but also blocks cells holding 0, so the road search moves
            // only over cells holding neither 0 nor 1. The cell tests again count only while
            // Close_List is non-empty, which holds whenever FindWayForRoad calls it.
            foreach (StarPoint p in Close_List)
            {
                if ((p.x == _x && p.y == _y) || R[_x, _y] == 0 || R[_x, _y] == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike CheckP8, this keeps diagonal neighbours, so road paths may move in eight
        /// directions. The update of an already open node uses the local step costs (100 straight,
        /// 140 diagonal, and 10 for a straight step onto a 2 with isWalkRoad set), while new nodes
        /// still take their G from GetG.
        /// </summary>
        private void CheckP8ForRoad(StarPoint p0, byte[,] map, StarPoint pa, ref StarPoint pb)
        {
            for (int i = p0.x - 1; i <= p0.x + 1; i++)
            {
                for (int j = p0.y - 1; j <= p0.y + 1; j++)
                {
                    //判断下坐标是否合法
                    if (!(i >= 0 && i < this.wihth && j >= 0 && j < this.height))
                        continue;

                    //排除出发点自身
                    if (i == p0.x && j == p0.y)
                        continue;



                    //排除在_closeList里面的点
                    if (IsInCloseListForRoad(i, j))
                        continue;

                    //判断在不在_OpenList表
                    if (IsInOpenList(i, j))
                    {

                        //计算出来距离
                        StarPoint cl = GetPointFromOpenList(i, j);
                        int g = 0;
                        //如果是上下左右的点
                        if (p0.x == cl.x || p0.y == cl.y)
                        {
                            if (isWalkRoad)
                            {
                                if (map[i, j] == 1)
                                {
                                    g = p0.G + 1000;
                                }
                                if (map[i, j] == 2)
                                {
                                    g = p0.G + 10;
                                }
                                else
                                {
                                    g= p0.G + 100;
                                }
                            }
                            else
                            {
                                if (map[i, j] == 1)
                                {
                                    g = p0.G + 1000;
                                }
                                else
                                {
                                    g = p0.G + 100;
                                }
                            }
                        }
                        else if(map[i, j] == 1)
                        {
                            g = p0.G + 1400;
                        }
                        else
                        {
                            g = p0.G + 140;
                        }





                        if (g < cl.G)
                        {
                            Open_List.Remove(cl);
                            cl.father = p0;
                            cl.G = g;
                            Open_List.Add(cl);
                        }
                    }
                    else
                    {
                        //当前不在open表，则需要判断是不是合法路标。
                        //因为上下左右不会越界,只需判断这个坐标是否为障碍物

                        StarPoint PP = new StarPoint();
                        PP.x = i;
                        PP.y = j;
                        PP.father = p0;
                        PP.G = GetG(PP);
                        PP.H = GetH(PP, pb);
                        Open_List.Add(PP);
                    }
                }
            }
        }

        /// <summary>
        /// 寻路，并返回路径
        /// </summary>
        /// <param name="pa">起点</param>
        /// <param name="pb">终点</param>
        /// <returns></returns>
        public List<StarPoint> FindWayForRoad(StarPoint pa, StarPoint pb)
        {

            // Uses the same loop and backtrack as FindWay with the road neighbour rules, so the
            // result likewise runs from pa to the goal's father, or is null when the goal cannot
            // be reached.
            Open_List.Clear();
            Close_List.Clear();

            //将开始点放入Open列表
            Open_List.Add(pa);

            while (!IsInOpenList(pb.x, pb.y) && Open_List.Count != 0)
            {


                //获取Open列表F值最小的值
                StarPoint p = GetMinFFromOpenList();

                if (p == null)
                {
                    return null;
                }


                //从Open列表中移除，并将其放进Close列表
                Open_List.Remove(p);
                Close_List.Add(p);

                //将其周围的8个点放进open列表，如果周围的有终点了，就直接返回当前结果
                CheckP8ForRoad(p, this.R, pa, ref pb);
            }

            List<StarPoint> list = new List<StarPoint>();
            StarPoint ps = GetPointFromOpenList(pb.x, pb.y);
            if (ps == null)
            {
                return null;
            }

            while (ps.father != null)
            {
                ps = ps.father;
                list.Insert(0, ps);
            }
            return list;
        }

        /// <summary>
        /// 这是一个打印节点的方法
        /// </summary>
        /// <param name="obj">一个用来预制节点的对象</param>
        /// <param name="parent">节点生成后的父容器</param>
        public void calcPoint(GameObject obj, GameObject parent)
        {
            // Places one copy of obj for each node closed by the most recent search, newest first,
            // at the cell's position with height 0 (cell x, y goes to local (y, -x)). obj needs a
            // SpriteRenderer, or GetComponent returns null and the color assignment throws.
            for (int i = 0; i < Close_List.Count; i++)
            {
                GameObject a = GameObject.Instantiate(obj, parent.transform);
                a.name = "55";
                a.GetComponent<SpriteRenderer>().color = Color.cyan;
                a.transform.localPosition = GetVector3ByStartPoint(Close_List[Close_List.Count - 1 - i], 0);
            }
        }

        public string PrintMap()
        {
            // Writes cells in the same x-major order the constructor and InitMapInfo read them,
            // one digit per cell because parsing only yields 0 to 9. The result can be fed back to
            // InitMapInfo with the same width and height.
            string map = string.Empty;
            for (int i = 0; i < wihth; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    map += R[i, j];
                }
            }
            return map;
        }

        /// <summary>
        /// 这是一个StarPoint 转换Vector3位置的方法
        /// </summary>
        /// <param name="points">路点列表</param>
        /// <param name="orgPoint">生成源点</param>
        /// <param name="anchorPos">模型的锚点</param>
        /// <param name="heigh">高度</param>
        /// <param name="maprate">倍率</param>
        public static List<Vector3> ChangeStarPointToVector3(List<StarPoint> points, Vector3 orgPoint, Vector3 anchorPos, float heigh, float maprate)
        {
            Vector3 vect = Vector3.zero;
            List<Vector3> vectList = new List<Vector3>();
            // Starts at index 1, skipping the first point, which in a FindWay result is the start
            // cell. Cell y becomes X and -x becomes Z, both scaled by maprate; after scaling, the
            // anchor X is subtracted and the anchor Z added, Y is set to -heigh, and orgPoint is
            // added last. Example: x 2, y 3, maprate 2, anchor (1, 0, 1), heigh 0.5 and orgPoint
            // zero give (4, -0.5, -2).
            for (int i = 1; i < points.Count; i++)
            {
                vect = new Vector3(points[i].y, 0, -points[i].x) * maprate;
                vect = new Vector3(vect.x - anchorPos.x * maprate, -heigh, vect.z + anchorPos.z * maprate) + orgPoint;
                vectList.Add(vect);
            }
            return vectList;
        }

        /// <summary>
        /// 这是一个Vector3  转换StarPoint坐标的方法
        /// </summary>
        /// <param name="height"></param>
        /// <param name="vec3"></param>
        /// <returns></returns>
        public static StarPoint GetStartPointByVector3(Vector3 vec3, int height)
        {
            // Reverses GetVector3ByStartPoint when both use height 0, which is how this class
            // calls them: (3, -2) becomes x 2, y 3. The int casts truncate toward zero, so
            // fractional positions snap toward the origin.
            return new StarPoint()
            {
                x = height - (int)vec3.y,
                y = (int)vec3.x,
            };
        }


        /// <summary>
        /// 这是StarPoint转换Vector3坐标的方法
        /// </summary>
        /// <param name="height"></param>
        /// <param name="starPoint"></param>
        /// <returns></returns>
        public static Vector3 GetVector3ByStartPoint(StarPoint starPoint, int height)
        {
            // Cell y becomes X and -(height + x) becomes Y, and Z stays 0. With height 0, cell x
            // 2, y 3 gives (3, -2, 0).
            return new Vector3()
            {
                y = -(height + starPoint.x),
                x = starPoint.y
            };
        }

        /// <summary>
        /// 这是用来算点的方法
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public static float GetDistanceByPoint(Vector3 startPoint, Vector3 endPoint)
        {
            // Manhattan distance over X and Y only; Z is ignored. For vectors built by
            // GetVector3ByStartPoint, it equals the cell distance |dx| + |dy|.
            return Mathf.Abs(startPoint.x - endPoint.x) + Mathf.Abs(startPoint.y - endPoint.y);
        }

        /// <summary>
        /// Holds the distances IsHaveBlueCube computed for the cells it put in pointList.
        /// GetMinDistanceToRoad reads only their minimum, so the reversed order of a stack does not
        /// matter.
        /// </summary>
        private static Stack<float> distanceStack = new Stack<float>();

        /// <summary>
        /// Static and shared with distanceStack across every instance. Both are cleared and
        /// refilled by each IsHaveBlueCube call, so a result must be used before the next call.
        /// </summary>
        public static List<StarPoint> pointList = new List<StarPoint>();

        /// <summary>
        /// 这是关于获取蓝色方块个数的方法
        /// </summary>
        /// <param name="dis"></param>
        public static int GetCube(int dis)
        {
            // Integer-divides by 5, raises any result of 5 or less to 5, then adds 1, so the
            // result is at least 6. Example: 12 gives 2, raised to 5, returning 6; 40 gives 8,
            // returning 9.
            int distance = 0;
            distance = dis / 5;
            if (distance <= 5)
            {
                distance = 5;
            }
            return distance + 1;
        }




        /// <summary>
        /// 这是关于获取制定范围内 蓝色方块的方法
        /// </summary>
        /// <param name="point"></param>
        /// <param name="name"></param>
        /// <param name="distance"></param>
        public void IsHaveBlueCube(StarPoint point, string name, int distance)
        {

            // Clears the shared results first, so a call that matches nothing leaves both
            // collections empty.
            pointList.Clear();
            distanceStack.Clear();
            // Only a search for cells holding 0 caps the radius: 15 to 79 becomes 15, 80 to 119
            // becomes 20, and 120 or more becomes 30. Radii below 15, and any search for 2, stay
            // as given. With GetCube feeding it, a distance of 100 gives radius 21, capped to 15.
            if (name == "0")
            {
                if (distance >= 15)
                {
                    if (distance >= 15 && distance < 80)
                    {
                        distance = 15;
                    }
                    else if (distance >= 80 && distance < 120)
                    {
                        distance = 20;
                    }
                    else if (distance >= 120)
                    {
                        distance = 30;
                    }
                }
            }


            // The window is a square of side 2 * distance + 1 centred on point and clipped to the
            // map. Example: point x 2 with distance 6 on a map 10 wide scans x from 0 to 8.
            int minX = point.x - distance;
            int maxX = point.x + distance;
            int minY = point.y - distance;
            int maxY = point.y + distance;

            if (minX <= 0)
            {
                minX = 0;
            }
            if (maxX >= wihth - 1)
            {
                maxX = wihth - 1;
            }
            if (minY <= 0)
            {
                minY = 0;
            }
            if (maxY >= height - 1)
            {
                maxY = height - 1;
            }


            for (int i = minX; i <= maxX; i++)
            {
                for (int j = minY; j <= maxY; j++)
                {
                    StarPoint calcPoint = new StarPoint();
                    // int.Parse(name) sets which cell value is collected, so name must hold an
                    // integer string or this throws.
                    if (R[i, j] == int.Parse(name))
                    {
                        calcPoint.x = i;
                        calcPoint.y = j;

                        // The distance is measured from point through the vector conversion and
                        // equals |dx| + |dy| in cells. Each match adds one point and one distance
                        // together, so the two collections stay the same size.
                        float calcDistance = GetDistanceByPoint(GetVector3ByStartPoint(point, 0), GetVector3ByStartPoint(calcPoint, 0));

                        pointList.Add(calcPoint);
                        distanceStack.Push(calcDistance);
                    }

                }
            }
        }



        /// <summary>
        /// 这是关于找寻离路线最近的 蓝色方块的方法
        /// </summary>
        /// <param name="blueCube"></param>
        /// <param name="position"></param>
        /// <param name="endPos"></param>
        public static StarPoint GetMinDistanceToRoad(List<StarPoint> blueCube, Vector3 position, Vector3 endPos)
        {
            // Keeps the candidates whose distance from position equals the smallest value in
            // distanceStack, and among them prefers the one closer to endPos; on equal distance to
            // endPos, the later candidate wins. position must be the point given to the last
            // IsHaveBlueCube call, since distanceStack holds distances from that point. An empty
            // blueCube returns null.
            StarPoint minStarPoint = null;
            StarPoint sencondPoint = null;
            for (int i = 0; i < blueCube.Count; i++)
            {
                if (Mathf.Min(distanceStack.ToArray()) == GetDistanceByPoint(position, GetVector3ByStartPoint(blueCube.ToArray()[i], 0)))
                {
                    sencondPoint = minStarPoint;
                    minStarPoint = blueCube.ToArray()[i];
                    if (sencondPoint != null)
                    {
                        if (GetDistanceByPoint(GetVector3ByStartPoint(minStarPoint, 0), endPos) > GetDistanceByPoint(GetVector3ByStartPoint(sencondPoint, 0), endPos))
                        {
                            minStarPoint = sencondPoint;
                        }
                    }
                }
            }

            return minStarPoint;
        }



        /// <summary>
        /// 这是一个返回 两点 过程中的方块坐标的方法
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static List<StarPoint> FindRedCubeWay(Vector3 start, Vector3 end)
        {
            // Builds a straight cell walk between two vector positions without reading R: along X
            // only, along Y only, or X first and then Y when both differ. The start is left out
            // and the end included, and equal positions give an empty list. Example: (3, -2) to
            // (5, -4) visits (4, -2), (5, -2), (5, -3), (5, -4), which convert at height 0 to
            // cells (x 2, y 4), (2, 5), (3, 5), (4, 5).
            List<Vector3> points = new List<Vector3>();
            if (end.x != start.x && end.y == start.y)
            {
                for (int i = 1; i <= Mathf.Abs(end.x - start.x); i++)
                {
                    if (end.x > start.x) points.Add(new Vector3(start.x + i, start.y));
                    else points.Add(new Vector3(start.x - i, start.y));
                }
            }
            else if (end.x == start.x && end.y != start.y)
            {
                for (int i = 1; i <= Mathf.Abs(end.y - start.y); i++)
                {
                    if (end.y > start.y) points.Add(new Vector3(start.x, start.y + i));
                    else points.Add(new Vector3(start.x, start.y - i));
                }
            }
            else if (end.x != start.x && end.y != start.y)
            { //第一步走x路线
                // Ends holding the last X reached, so the Y leg runs along the end's X.
                int x = 0;
                for (int i = 1; i <= Mathf.Abs(end.x - start.x); i++)
                {
                    if (end.x > start.x)
                    {
                        x = (int)start.x + i;
                        points.Add(new Vector3(start.x + i, start.y));
                    }
                    else
                    {
                        x = (int)start.x - i;
                        points.Add(new Vector3(start.x - i, start.y));
                    }
                }

                //第二部走Y路线

                for (int i = 1; i <= Mathf.Abs(end.y - start.y); i++)
                {
                    if (end.y > start.y) points.Add(new Vector3(x, start.y + i));
                    else points.Add(new Vector3(x, start.y - i));

                }
            }

            List<StarPoint> lists = new List<StarPoint>();
            for (int i = 0; i < points.Count; i++)
            {
                lists.Add(GetStartPointByVector3(points[i], 0));
            }
            return lists;
        }

        private List<StarPoint> findWay(StarPoint start, StarPoint end)
        {
            // Turns a failed search into an empty list, so FindWayForAll can join segments without
            // null checks; a failed segment adds no points.
            List<StarPoint> pointOne = FindWay(start, end);
            if (pointOne == null)
            {
                pointOne = new List<StarPoint>();
            }
            return pointOne;
        }

        private List<StarPoint> findWayForRoad(StarPoint start, StarPoint end)
        {
            List<StarPoint> pointOne = FindWayForRoad(start, end);
            if (pointOne == null)
            {
                pointOne = new List<StarPoint>();
            }
            return pointOne;
        }



        public List<StarPoint> FindWayForAll(StarPoint start, StarPoint end)
        {
            // Branches on whether the start and end cells hold 1. An end holding 1 is linked by a
            // straight walk to the nearest cell holding 0 within range. From 20 cells apart
            // upward, the middle is routed through the nearest cells holding 2 with
            // FindWayForRoad, with FindWay segments on either side.
            List<List<StarPoint>> findPointLists = new List<List<StarPoint>>();
            Vector3 start0 = GetVector3ByStartPoint(start, 0);
            Vector3 end0 = GetVector3ByStartPoint(end, 0);

            // Cell Manhattan distance between start and end. It sets each search radius through
            // GetCube and selects the short plan when below 20.
            int distance = (int)GetDistanceByPoint(start0, end0);



            // Both ends hold 1. star and end2 are the 0 cells nearest start and end, each tie
            // broken toward the opposite end; if either is missing within range, the whole call
            // returns null.
            if (R[start.x, start.y] == 1 && R[end.x, end.y] == 1)
            {
                IsHaveBlueCube(start, "0", GetCube(distance));
                StarPoint star = GetMinDistanceToRoad(pointList, start0, end0);

                IsHaveBlueCube(end, "0", GetCube(distance));
                StarPoint end2 = GetMinDistanceToRoad(pointList, end0, start0);

                if (star == null || end2 == null)
                {
                    return null;
                }

                // starOne and end1 are the 2 cells nearest star and end2. Either may be null,
                // which sends a long route to the short plan.
                IsHaveBlueCube(star, "2", GetCube(distance));
                StarPoint starOne = GetMinDistanceToRoad(pointList, GetVector3ByStartPoint(star, 0), end0);

                IsHaveBlueCube(end2, "2", GetCube(distance));
                StarPoint end1 = GetMinDistanceToRoad(pointList, GetVector3ByStartPoint(end2, 0), start0);
                // Short plan: straight walk to star, FindWay from star to end2, then a straight
                // walk from end2 to end.
                if (distance < 20)
                {

                    findPointLists.Add(FindRedCubeWay(start0, GetVector3ByStartPoint(star, 0)));
                    findPointLists.Add(findWay(star, end2));
                    findPointLists.Add(FindRedCubeWay(GetVector3ByStartPoint(end2, 0), end0));
                }
                else
                {
                    // Long plan: straight walk to star, FindWay to starOne, FindWayForRoad from
                    // starOne to end1, FindWay to end2, then a straight walk to end.
                    if (starOne != null && end1 != null)
                    {
                        findPointLists.Add(FindRedCubeWay(start0, GetVector3ByStartPoint(star, 0)));
                        findPointLists.Add(findWay(star, starOne));
                        findPointLists.Add(findWayForRoad(starOne, end1));
                        findPointLists.Add(findWay(end1, end2));
                        findPointLists.Add(FindRedCubeWay(GetVector3ByStartPoint(end2, 0), end0));
                    }
                    else
                    {
                        findPointLists.Add(FindRedCubeWay(start0, GetVector3ByStartPoint(star, 0)));
                        findPointLists.Add(findWay(star, end2));
                        findPointLists.Add(FindRedCubeWay(GetVector3ByStartPoint(end2, 0), end0));
                    }
                }
            }
            else if (R[start.x, start.y] == 1 && R[end.x, end.y] != 1)
            {
                // Only the start holds 1. It is linked straight to the nearest 0 cell, and the end
                // is then reached by FindWay directly.
                IsHaveBlueCube(start, "0", GetCube(distance));
                StarPoint star = GetMinDistanceToRoad(pointList, start0, end0);
                if (star == null)
                {
                    return null;
                }

                IsHaveBlueCube(star, "2", GetCube(distance));
                StarPoint star2 = GetMinDistanceToRoad(pointList, GetVector3ByStartPoint(star, 0), end0);

                IsHaveBlueCube(end, "2", GetCube(distance));
                StarPoint end1 = GetMinDistanceToRoad(pointList, end0, start0);
                if (distance < 20)
                {

                    findPointLists.Add(FindRedCubeWay(start0, GetVector3ByStartPoint(star, 0)));
                    findPointLists.Add(findWay(star, end));


                }
                else
                {
                    if (star2 != null && end1 != null)
                    {
                        findPointLists.Add(FindRedCubeWay(start0, GetVector3ByStartPoint(star, 0)));
                        findPointLists.Add(findWay(star, star2));
                        //第二次递归分两段考虑优化
                        findPointLists.Add(findWayForRoad(star2, end1));
                        findPointLists.Add(findWay(end1, end));
                    }
                    else
                    {
                        findPointLists.Add(FindRedCubeWay(start0, GetVector3ByStartPoint(star, 0)));
                        findPointLists.Add(findWay(star, end));
                    }
                }
            }
            else if (R[start.x, start.y] != 1 && R[end.x, end.y] == 1)
            {
                // Mirrors the case above: the end holding 1 is reached by a straight walk from the
                // 0 cell nearest it.
                IsHaveBlueCube(end, "0", GetCube(distance));
                StarPoint end2 = GetMinDistanceToRoad(pointList, end0, start0);
                if (end2 == null)
                {
                    return null;
                }

                IsHaveBlueCube(start, "2", GetCube(distance));
                StarPoint start2 = GetMinDistanceToRoad(pointList, start0, end0);

                IsHaveBlueCube(end2, "2", GetCube(distance));
                StarPoint end1 = GetMinDistanceToRoad(pointList, GetVector3ByStartPoint(end2, 0), start0);
                if (distance < 20)
                {

                    findPointLists.Add(findWay(start, end2));
                    findPointLists.Add(FindRedCubeWay(GetVector3ByStartPoint(end2, 0), end0));


                }
                else
                {
                    if (start2 != null && end1 != null)
                    {
                        findPointLists.Add(findWay(start, start2));
                        //第二次递归分两段考虑优化
                        findPointLists.Add(findWayForRoad(start2, end1));
                        findPointLists.Add(findWay(end1, end2));
                        findPointLists.Add(FindRedCubeWay(GetVector3ByStartPoint(end2, 0), end0));
                    }
                    else
                    {
                        findPointLists.Add(findWay(start, end2));
                        findPointLists.Add(FindRedCubeWay(GetVector3ByStartPoint(end2, 0), end0));
                    }
                }
            }
            else
            {
                // Neither end holds 1, so no straight walks are added; FindWayForRoad is used only
                // on the long plan, and only when both 2 cells were found.
                IsHaveBlueCube(start, "2", GetCube(distance));
                StarPoint starOne = GetMinDistanceToRoad(pointList, start0, end0);

                IsHaveBlueCube(end, "2", GetCube(distance));
                StarPoint end1 = GetMinDistanceToRoad(pointList, end0, start0);



                if (distance < 20)
                {
                    findPointLists.Add(findWay(start, end));
                }
                else
                {
                    if (starOne != null && end1 != null)
                    {
                        List<StarPoint> oneRoad = findWay(start, starOne);
                        findPointLists.Add(oneRoad);
                        //第二次递归分两段考虑优化
                        List<StarPoint> twoRoad = findWayForRoad(starOne, end1);
                        findPointLists.Add(twoRoad);
                        List<StarPoint> threeRoad = findWay(end1, end);
                        findPointLists.Add(threeRoad);
                    }
                    else
                    {
                        findPointLists.Add(findWay(start, end));
                    }
                }
            }




            // Segments are appended as they are: each FindWay or FindWayForRoad segment holds its
            // start but not its goal, and each straight walk holds its end but not its start.
            List<StarPoint> temp = new List<StarPoint>();
            for (int i = 0; i < findPointLists.Count; i++)
            {
                for (int j = 0; j < findPointLists[i].Count; j++)
                {
                    temp.Add(findPointLists[i][j]);
                }
            }

            return temp;
        }

    }
}

/*
 * Reply shapes for the older city, AR-marker-map and location-based market calls. All fields are
 * strings, including coordinates, radius and start and end times, so callers parse them before
 * use.
 */
using System.Collections.Generic;

namespace TeltaTix
{
    public class m2c_getacity : IMsgToClient
    {
        public List<acity> citys;
    }
    public class acity
    {
        public string citycode;
        public string cityname;
        public string cityid;
    }
    public class m2c_getarmarkerandarmarkermenubymid : IMsgToClient
    {
        public List<armarkermap> armarkermap;
    }
    /// <summary>
    /// ar地图
    /// </summary>
    public class armarkermap
    {
        public string name;
        public string description;
        public string pid;
        public string id;
        public string arpos;
        public string isdir;
        /// <summary>
        /// Each map entry nests its own menu list, one level deep.
        /// </summary>
        public List<armarkermenumap> armarkermenumap;
    }
    /// <summary>
    /// ar地图目录
    /// </summary>
    public class armarkermenumap
    {
        public string name;
        public string description;
        public string amid;
        public string id;
        public string title;
    }
    public class m2c_getmarketbylbs : IMsgToClient
    {
        public List<marketMap> mMaps;
    }
    public class marketMap
    {
        public string parent;
        public string lbsx;
        public string endtime;
        public string banner;
        public string starttime;
        public string type;
        public string lbsy;
        public string divcode;
        public string name;
        public string nickname;
        public string logo;
        public string id;
        public string state;
        /// <summary>
        /// radius is text, so comparing it with a distance needs a numeric parse; as strings "10"
        /// sorts before "9".
        /// </summary>
        public string radius;
    }
}

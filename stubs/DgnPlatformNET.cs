// Stand-in for MicroStation's Bentley.DgnPlatformNET, written from the ScaleModels add-in's calls:
// a design file and its models are held in memory, built by whoever opens them; there is no file format.
using System.Collections.Generic;

namespace Bentley.DgnPlatformNET
{
    public enum PrecisionFormat
    {
        DecimalWhole, Decimal1Place, Decimal2Places, Decimal3Places, Decimal4Places,
        Decimal5Places, Decimal6Places, Decimal7Places, Decimal8Places,
        FractionalHalf, FractionalQuarter, FractionalEighth, FractionalSixteenth,
        Fractional1_Over_32, Fractional1_Over_64, Fractional1_Over_128, Fractional1_Over_256,
        Scientific1Place, Scientific2Places, Scientific3Places, Scientific4Places,
        Scientific5Places, Scientific6Places, Scientific7Places, Scientific8Places
    }

    public class DgnFile
    {
        public List<DgnModel> Models { get; } = new List<DgnModel>();
    }

    public class DgnModel
    {
        public DgnModel(string name, double storageResolution, string storageUnitName)
        {
            Name = name;
            StorageResolution = storageResolution;
            StorageUnitName = storageUnitName;
        }

        public string Name { get; }
        public double StorageResolution { get; set; }
        public string StorageUnitName { get; set; }
        public PrecisionFormat LinearAccuracy { get; set; }
    }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public class Element { }
}

namespace Bentley.DgnPlatformNET.DgnEC
{
    public class DgnECManager { }
}

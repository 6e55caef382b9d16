/*
 * Holds a resolution and a storage unit description together with a model counter. The counter
 * starts at one when the configuration is built and rises by one on each IncrementModelCount call.
 */
namespace ORD.Utilities
{
    public class ModelUnitsConfiguration
    {
        private double _resolution;
        private string _storageUnitDesc;
        private int _modelCount;

        public double Resolution {
            get { return _resolution; }
            set { _resolution = value; }
        }

        public string StorageUnitDescription
        {
            get { return _storageUnitDesc; }
            set { _storageUnitDesc = value; }
        }

        public int ModelCount
        {
            get { return _modelCount; }
            set { _modelCount = value; }
        }

        //Constructor
        public ModelUnitsConfiguration(double NewResolution, string NewStorageUnitDescription)
        {
            _resolution = NewResolution;
            _storageUnitDesc = NewStorageUnitDescription;
            // Starting at one counts the model that created this configuration, so two later
            // IncrementModelCount calls leave ModelCount at 3.
            _modelCount = 1;
        }

        public void IncrementModelCount()
        {
            _modelCount++;
        }
    }
}

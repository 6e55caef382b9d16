/*
 * Pairs each PrecisionFormat with a sample string showing how a value looks at that precision.
 * AccuracyDataList fills itself with a fixed table of 25 such pairs: nine decimal, eight
 * fractional and eight scientific. Callers can translate in either direction, from a display
 * string to its format or from a format to its string. DisplayValues lists the strings in table
 * order. Both Find methods return the first match, and when nothing matches they return a new
 * DecimalWhole entry rather than null.
 */
using System.Linq;
using System.Collections.ObjectModel;
using Bentley.DgnPlatformNET;

namespace ORD.Utilities
{
  /// <summary>
  /// Container for AccuracyData
  /// </summary>
  public class AccuracyData
  {
    private PrecisionFormat _stdPrecision;
    private string _displayValue;

    public PrecisionFormat StdPrecision
    {
      get { return _stdPrecision;}
      set { _stdPrecision = value;}
    }
    public string DisplayValue {
      get { return _displayValue;}
      set { _displayValue = value;}
    }
    
    //Constructor
    public AccuracyData(PrecisionFormat NewStdPrecision, string NewDisplayValue)
    {
      _stdPrecision = NewStdPrecision;
      _displayValue = NewDisplayValue;
    }
  }
  /// <summary>
  /// Container for AccuracyDataList
  /// </summary>
  public class AccuracyDataList : Collection<AccuracyData>
  {
    public AccuracyData FindByDisplayValue(string DisplayString)
    {
      // The match is exact string equality, so "0.10" or " 0.1" does not find the "0.1" entry and
      // falls through to the fallback.
      AccuracyData ud = this.FirstOrDefault(z => z.DisplayValue == DisplayString);
      // The fallback is a fresh object with an empty DisplayValue, not the table's own "0" entry.
      // Callers can tell a miss by DisplayValue being "".
      if (ud == null)
        ud = new AccuracyData(PrecisionFormat.DecimalWhole, "");
      return ud;
    }
    public AccuracyData FindByPrecisionFormat(PrecisionFormat StdPrecision)
    {
			// Each format appears once in the table, so Decimal3Places returns the entry shown as
			// "0.123".
			AccuracyData ud = this.FirstOrDefault(z => z.StdPrecision == StdPrecision);
      if (ud == null)
        ud = new AccuracyData(PrecisionFormat.DecimalWhole, "");
      return ud;
    }
    /// <summary>
    /// Return an array of display values.
    /// </summary>
    public string[] DisplayValues()
    {
      System.Collections.Generic.List<string> StringList = new System.Collections.Generic.List<string>();

      // The array follows insertion order, so index 0 is "0" and index 9 is "1/2". A position in
      // the array matches the same position in the list.
      foreach (AccuracyData ud in this)
      {
        StringList.Add(ud.DisplayValue);
      }

      return StringList.ToArray();
    }

    // Constructor
    public AccuracyDataList()
    {
      /// Display values for decimal design units:
      Add(new AccuracyData(PrecisionFormat.DecimalWhole, "0"));
      // Each decimal sample has as many digits after the point as its format has places, as in
      // Decimal4Places shown as "0.1234".
      Add(new AccuracyData(PrecisionFormat.Decimal1Place, "0.1"));
      Add(new AccuracyData(PrecisionFormat.Decimal2Places, "0.12"));
      Add(new AccuracyData(PrecisionFormat.Decimal3Places, "0.123"));
      Add(new AccuracyData(PrecisionFormat.Decimal4Places, "0.1234"));
      Add(new AccuracyData(PrecisionFormat.Decimal5Places, "0.12345"));
      Add(new AccuracyData(PrecisionFormat.Decimal6Places, "0.123456"));
      Add(new AccuracyData(PrecisionFormat.Decimal7Places, "0.1234567"));
      Add(new AccuracyData(PrecisionFormat.Decimal8Places, "0.12345678"));

      /// Display values for fractional design units:
      Add(new AccuracyData(PrecisionFormat.FractionalHalf, "1/2"));
      Add(new AccuracyData(PrecisionFormat.FractionalQuarter, "1/4"));
      Add(new AccuracyData(PrecisionFormat.FractionalEighth, "1/8"));
      Add(new AccuracyData(PrecisionFormat.FractionalSixteenth, "1/16"));
      Add(new AccuracyData(PrecisionFormat.Fractional1_Over_32, "1/32"));
      Add(new AccuracyData(PrecisionFormat.Fractional1_Over_64, "1/64"));
      Add(new AccuracyData(PrecisionFormat.Fractional1_Over_128, "1/128"));
      Add(new AccuracyData(PrecisionFormat.Fractional1_Over_256, "1/256"));

      /// Display values for scientific design units:
      Add(new AccuracyData(PrecisionFormat.Scientific1Place, "1.1E+01"));
      // Each scientific sample has one mantissa digit per place and a fixed E+01 exponent, as in
      // Scientific2Places shown as "1.12E+01".
      Add(new AccuracyData(PrecisionFormat.Scientific2Places, "1.12E+01"));
      Add(new AccuracyData(PrecisionFormat.Scientific3Places, "1.123E+01"));
      Add(new AccuracyData(PrecisionFormat.Scientific4Places, "1.1234E+01"));
      Add(new AccuracyData(PrecisionFormat.Scientific5Places, "1.12345E+01"));
      Add(new AccuracyData(PrecisionFormat.Scientific6Places, "1.123456E+01"));
       Add(new AccuracyData(PrecisionFormat.Scientific7Places, "1.1234567E+01"));
      Add(new AccuracyData(PrecisionFormat.Scientific8Places, "1.12345678E+01"));
   }
  }
}

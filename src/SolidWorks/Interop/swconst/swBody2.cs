/*
 * Local copies of host interop enumerations. Each one carries a Guid and a TypeIdentifier with the
 * same scope and full type name, so the runtime's type equivalence treats it as the host library's
 * own enum. Values then cross the COM boundary with no separate interop assembly. At that boundary
 * each member travels as its integer, so changing a number changes what the other side receives.
 * CS1591 is switched off around these declarations because the members have no XML docs.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.swconst
{



#pragma warning disable CS1591

  /// <summary>
  /// The values are single distinct bits (1, 2, 4), not a running sequence. No member is 0, so
  /// default(swCommandTabButtonTextDisplay_e) matches none of the names.
  /// </summary>
  [Guid("A43B2211-19C4-4613-9B56-7A64952A2EA6")]
  [TypeIdentifier("4687F359-55D0-4CD3-B6CF-2EB42C11F989", "SolidWorks.Interop.swconst.swCommandTabButtonTextDisplay_e")]
  public enum swCommandTabButtonTextDisplay_e
  {
    swCommandTabButton_NoText = 1,
    swCommandTabButton_TextBelow = 2,
    swCommandTabButton_TextHorizontal = 4,
  }

  /// <summary>
  /// The numbering has gaps: nothing sits at 82, 83 or 87, for example. Two pairs of names share a
  /// value, and three members are negative. Casting an unlisted integer still succeeds but gives a
  /// value with no name.
  /// </summary>
  [Guid("81A319FF-3430-4E2F-8981-49F92D6A6A67")]
  [TypeIdentifier("4687F359-55D0-4CD3-B6CF-2EB42C11F989", "SolidWorks.Interop.swconst.swSelectType_e")]
  public enum swSelectType_e
  {
    /// <summary>
    /// swSelNOTHING is 0, so an unassigned field of this type reads as swSelNOTHING.
    /// </summary>
    swSelNOTHING = 0,
    swSelEDGES = 1,
    swSelFACES = 2,
    swSelVERTICES = 3,
    swSelDATUMPLANES = 4,
    swSelDATUMAXES = 5,
    swSelDATUMPOINTS = 6,
    swSelOLEITEMS = 7,
    swSelATTRIBUTES = 8,
    swSelSKETCHES = 9,
    swSelSKETCHSEGS = 10,
    swSelSKETCHPOINTS = 11,
    swSelDRAWINGVIEWS = 12,
    swSelGTOLS = 13,
    swSelDIMENSIONS = 14,
    swSelNOTES = 15,
    swSelSECTIONLINES = 16,
    swSelDETAILCIRCLES = 17,
    swSelSECTIONTEXT = 18,
    swSelSHEETS = 19,
    swSelCOMPONENTS = 20,
    swSelMATES = 21,
    swSelBODYFEATURES = 22,
    swSelREFCURVES = 23,
    swSelEXTSKETCHSEGS = 24,
    swSelEXTSKETCHPOINTS = 25,
    swSelHELIX = 26,
    /// <summary>
    /// This shares 26 with swSelHELIX, so the two compare equal and Enum.ToString cannot tell them
    /// apart. A switch that uses both as case labels will not compile.
    /// </summary>
    swSelREFERENCECURVES = 26,
    swSelREFSURFACES = 27,
    swSelCENTERMARKS = 28,
    swSelINCONTEXTFEAT = 29,
    swSelMATEGROUP = 30,
    swSelBREAKLINES = 31,
    swSelINCONTEXTFEATS = 32,
    swSelMATEGROUPS = 33,
    swSelSKETCHTEXT = 34,
    swSelSFSYMBOLS = 35,
    swSelDATUMTAGS = 36,
    swSelCOMPPATTERN = 37,
    swSelWELDS = 38,
    swSelCTHREADS = 39,
    swSelDTMTARGS = 40,
    swSelPOINTREFS = 41,
    swSelDCABINETS = 42,
    swSelEXPLVIEWS = 43,
    swSelEXPLSTEPS = 44,
    swSelEXPLLINES = 45,
    swSelSILHOUETTES = 46,
    swSelCONFIGURATIONS = 47,
    swSelOBJHANDLES = 48,
    swSelARROWS = 49,
    swSelZONES = 50,
    swSelREFEDGES = 51,
    swSelREFFACES = 52,
    swSelREFSILHOUETTE = 53,
    swSelBOMS = 54,
    swSelEQNFOLDER = 55,
    swSelSKETCHHATCH = 56,
    swSelIMPORTFOLDER = 57,
    swSelVIEWERHYPERLINK = 58,
    swSelMIDPOINTS = 59,
    swSelCUSTOMSYMBOLS = 60,
    swSelCOORDSYS = 61,
    swSelDATUMLINES = 62,
    swSelROUTECURVES = 63,
    swSelBOMTEMPS = 64,
    swSelROUTEPOINTS = 65,
    swSelCONNECTIONPOINTS = 66,
    swSelROUTESWEEPS = 67,
    swSelPOSGROUP = 68,
    swSelBROWSERITEM = 69,
    swSelFABRICATEDROUTE = 70,
    swSelSKETCHPOINTFEAT = 71,
    swSelEMPTYSPACE = 72,
    /// <summary>
    /// This shares 72 with swSelEMPTYSPACE and aliases it the same way as the pair at 26.
    /// </summary>
    swSelCOMPSDONTOVERRIDE = 72,
    swSelLIGHTS = 73,
    swSelWIREBODIES = 74,
    swSelSURFACEBODIES = 75,
    swSelSOLIDBODIES = 76,
    swSelFRAMEPOINT = 77,
    swSelSURFBODIESFIRST = 78,
    swSelMANIPULATORS = 79,
    swSelPICTUREBODIES = 80,
    swSelSOLIDBODIESFIRST = 81,
    swSelLEADERS = 84,
    swSelSKETCHBITMAP = 85,
    swSelDOWELSYMS = 86,
    swSelEXTSKETCHTEXT = 88,
    swSelBLOCKINST = 93,
    swSelFTRFOLDER = 94,
    swSelSKETCHREGION = 95,
    swSelSKETCHCONTOUR = 96,
    swSelBOMFEATURES = 97,
    swSelANNOTATIONTABLES = 98,
    swSelBLOCKDEF = 99,
    swSelCENTERMARKSYMS = 100,
    swSelSIMULATION = 101,
    swSelSIMELEMENT = 102,
    swSelCENTERLINES = 103,
    swSelHOLETABLEFEATS = 104,
    swSelHOLETABLEAXES = 105,
    swSelWELDMENT = 106,
    swSelSUBWELDFOLDER = 107,
    swSelEXCLUDEMANIPULATORS = 111,
    swSelREVISIONTABLE = 113,
    swSelSUBSKETCHINST = 114,
    swSelWELDMENTTABLEFEATS = 116,
    swSelBODYFOLDER = 118,
    swSelREVISIONTABLEFEAT = 119,
    swSelSUBATOMFOLDER = 121,
    swSelWELDBEADS = 122,
    swSelEMBEDLINKDOC = 123,
    swSelJOURNAL = 124,
    swSelDOCSFOLDER = 125,
    swSelCOMMENTSFOLDER = 126,
    swSelCOMMENT = 127,
    swSelSWIFTANNOTATIONS = 130,
    swSelSWIFTFEATURES = 132,
    swSelCAMERAS = 136,
    swSelMATESUPPLEMENT = 138,
    swSelANNOTATIONVIEW = 139,
    swSelGENERALTABLEFEAT = 142,
    swSelDISPLAYSTATE = 148,
    swSelSUBSKETCHDEF = 154,
    swSelSWIFTSCHEMA = 159,
    swSelTITLEBLOCK = 192,
    swSelTITLEBLOCKTABLEFEAT = 206,
    swSelOBJGROUP = 207,
    swSelPLANESECTIONS = 219,
    swSelCOSMETICWELDS = 220,
    SwSelMAGNETICLINES = 225,
    swSelREVISIONCLOUDS = 240,
    swSelBorder = 254,
    /// <summary>
    /// The negative members lie below swSelNOTHING, so a range check such as value &gt;= 0 leaves
    /// out all three.
    /// </summary>
    swSelEVERYTHING = -3,
    swSelLOCATIONS = -2,
    swSelUNSUPPORTED = -1,
  }

  [Guid("7BAA71E5-CAA0-4DBF-95CF-6D774510E2BA")]
  [TypeIdentifier("4687F359-55D0-4CD3-B6CF-2EB42C11F989", "SolidWorks.Interop.swconst.swNameType_e")]
  public enum swNameType_e
  {
    swBodyName = 0,
    swFeatureName = 1,
  }

  [Guid("C7044F4E-27E1-4095-B6A5-35682477B8C8")]
  [TypeIdentifier("4687F359-55D0-4CD3-B6CF-2EB42C11F989", "SolidWorks.Interop.swconst.swComponentSuppressionState_e")]
  public enum swComponentSuppressionState_e
  {
    /// <summary>
    /// swComponentSuppressed is 0, so a default or unset value of this type reads as suppressed
    /// rather than as any resolved or lightweight state.
    /// </summary>
    swComponentSuppressed = 0,
    swComponentLightweight = 1,
    swComponentFullyResolved = 2,
    swComponentResolved = 3,
    swComponentFullyLightweight = 4,
  }

  [Guid("C874EA3D-349C-45C3-907D-8D11D7160FEE")]
  [TypeIdentifier("4687F359-55D0-4CD3-B6CF-2EB42C11F989", "SolidWorks.Interop.swconst.swCurveTypes_e")]
  public enum swCurveTypes_e
  {
    /// <summary>
    /// Members start at 3001 and skip 3007. The default value 0 matches no member, so an
    /// uninitialized field names no curve type.
    /// </summary>
    LINE_TYPE = 3001,
    CIRCLE_TYPE = 3002,
    ELLIPSE_TYPE = 3003,
    INTERSECTION_TYPE = 3004,
    BCURVE_TYPE = 3005,
    SPCURVE_TYPE = 3006,
    CONSTPARAM_TYPE = 3008,
    TRIMMED_TYPE = 3009,
  }

#pragma warning restore CS1591
}

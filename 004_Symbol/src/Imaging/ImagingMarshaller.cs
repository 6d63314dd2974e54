/*
 * Describes two native imaging structures as flat byte layouts and copies them to and from
 * unmanaged memory. AccessFindInfo handles three fixed-width wide-character strings behind a
 * structure-info header. AccessCapInfo writes its own header and then relies on the Accessable
 * base for seven 32-bit values and one string object. In both classes, MarshalTo and UnmarshalFrom
 * must visit the fields in the same order, because each step returns the offset where the next one
 * starts.
 */
using System;
using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Imaging
{
  class AccessFindInfo : Accessable
  {
    public override int Count
    {
      get
      {
        return 0;
      }
    }

    public string DeviceName
    {
      get
      {
        return m_sDeviceName;
      }
    }

    public string FriendlyName
    {
      get
      {
        return m_sFriendlyName;
      }
    }

    public string RegistryBasePath
    {
      get
      {
        return m_sRegistryBasePath;
      }
    }

    /// <summary>
    /// Sizes are in bytes at two bytes per character: StructInfoSize + 12 + 520 + 520 =
    /// StructInfoSize + 1052, written as both header sizes.
    /// </summary>
    private static int MarshalBlockSize
    {
      get
      {
        return (
                 SymbolMarshal.StructInfoSize +   // Structure info
                 (6  * 2) +         // DeviceName
                 (260 * 2)  +       // FriendlyName
                 (260 * 2)          // RegistryBasePath
               );
      }
    }

    public override int MarshalSize
    {
      get { return MarshalBlockSize; }
    }

    private string m_sDeviceName       = "";
    private string m_sFriendlyName     = "";
    private string m_sRegistryBasePath = "";

    public AccessFindInfo()
    {
    }

    public override int MarshalTo(IntPtr ip, int nOffset)
    {
      nOffset = SymbolMarshal.MarshalStructInfoTo(ip, nOffset, MarshalBlockSize, MarshalBlockSize);

      // Fill in the paths
      nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sDeviceName, 6);
      nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sFriendlyName, 260);
      nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sRegistryBasePath, 260);

      return nOffset;
    }

    public override int UnmarshalFrom(IntPtr ip, int nOffset)
    {
      nOffset = SymbolMarshal.UnmarshalStructInfoFrom(ip, nOffset, MarshalBlockSize, MarshalBlockSize);

      // Get the paths
      nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sDeviceName, 6);
      nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sFriendlyName, 260);
      nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sRegistryBasePath, 260);

      return nOffset;
    }
  }


  class AccessCapInfo : Accessable
  {

    /// <summary>
    /// Uint indexes 0 to 6 follow the layout table below in order and must stay within the seven
    /// slots given by UintCount.
    /// </summary>
    public static UintAccessor CapId = new UintAccessor(0);
    public static BoolAccessor IsSupported = new BoolAccessor(1);
    public static UintAccessor DataTypeId = new UintAccessor(2);
    public static UintAccessor DataTypeSize = new UintAccessor(3);
    public static UintAccessor ContainerId = new UintAccessor(4);
    public static UintAccessor ContainerSize = new UintAccessor(5);
    public static UintAccessor NumItems = new UintAccessor(6);

    /// <summary>
    /// Object index 0, separate from the uint indexes; it reads the 64-character StringObject
    /// created in the constructor.
    /// </summary>
    public static StringObjectAccessor Name = new StringObjectAccessor((int)0);

    const int MAX_CAP_NAME = 64;


    public override int Count
    {
      get { return 8; /*7 + 1 (for an array element PCAPVALUE Value[1]) */; }
    }

    private static int UintCount
    {
      get { return 7; }
    }
    
    private static int ObjCount
    {
      get { return 1; }
    }

    public override int MarshalSize
    {
      get { return marshalBlockSize; }
    }

    //Cap Info memory size:
    //===========================================
    //CapId;                  0   DWORD       +4
    //IsSupported;            1   DWORD       +4
    //DataTypeId;             2   DWORD       +4
    //DataTypeSize;           3   DWORD       +4
    //ContainerId;            4   DWORD       +4
    //ContainerSize;          5   DWORD       +4
    //NumOfItems;             6   DWORD       +4
    //Name[64];               0   WCHAR[]     +128
    // + StructInfo
    //===========================================
    static int marshalBlockSize = SymbolMarshal.StructInfoSize + 4 * UintCount + 2 * MAX_CAP_NAME;

    /// <summary>
    /// Gives the base seven uint slots and one object slot; the string must be created here because
    /// the Name accessor reads m_Objects[0].
    /// </summary>
    public AccessCapInfo()
      : base(UintCount, new object[ObjCount])
    {
      m_Objects[0] = new StringObject(MAX_CAP_NAME);
    }

    public override int MarshalTo(IntPtr pPtr, int nOffset)
    {
      // The header goes first, then the base writes the uint slots and the name; UnmarshalFrom
      // reads them back in the same order.
      nOffset = SymbolMarshal.MarshalStructInfoTo(pPtr, nOffset, marshalBlockSize, marshalBlockSize);
      nOffset = base.MarshalTo(pPtr, nOffset);
      return nOffset;
    }

    public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
    {
      nOffset = SymbolMarshal.UnmarshalStructInfoFrom(pPtr, nOffset, marshalBlockSize, marshalBlockSize);
      nOffset = base.UnmarshalFrom(pPtr, nOffset);
      return nOffset;
    }
  }    
}

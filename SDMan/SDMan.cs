/*
 * Reads the hardware resources (memory ranges, I/O ports, DMA channels or IRQs) that Windows
 * reports for one device of a named setup class, through SetupAPI and the Configuration Manager.
 * OpenResources finds the device by class name and index, takes its first logical configuration
 * and positions on the first descriptor of the requested type. ExtractResourceInfo then copies one
 * descriptor per call into FBufForRes and moves to the next one, and CloseResources releases the
 * handles. The three methods share static state, so only one walk exists at a time. Once Open has
 * set the open flag, a further Open returns false until CloseResources runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SDMan
{
	public class DevResources
	{

/////////////////////////////////////////////////////////
//
//   Defines for constants, structs and other
//
/////////////////////////////////////////////////////////


		private const int DIGCF_PRESENT						= 0x00000002;
		/// <summary>
		/// Fixed byte count allocated for each descriptor buffer in ExtractResourceInfo, whatever
		/// size the descriptor reports.
		/// </summary>
		private const int MAX_DEV_LEN						= 1000;
		private const int SPDRP_FRIENDLYNAME				= 0x0000000C;
		private const int SPDRP_DEVICEDESC					= 0x00000000;
		/// <summary>
		/// Byte sizes of the descriptor header classes below, each the sum of that class's field
		/// sizes; for example DMA_DES holds four UInt32 fields, 4 × 4 = 16.
		/// </summary>
		public const int sizIO_HEADER						= 28;
		public const int sizDMA_HEADER						= 16;
		public const int sizIRQ_HEADER						= 20;
		public const int sizMEM_HEADER						= 32;

		/// <summary>
		/// Resource type selectors passed to CM_Get_Next_Res_Des; OpenResources accepts only these
		/// four values.
		/// </summary>
		public const int ResType_Mem						= 0x00000001;
		public const int ResType_IO							= 0x00000002;
		public const int ResType_DMA						= 0x00000003;
		public const int ResType_IRQ						= 0x00000004;

		/// <summary>
		/// Configuration Manager return codes that the cfgmgr32 results are compared against.
		/// </summary>
		public const int CR_SUCCESS							= 0x00000000;
		public const int CR_NO_MORE_LOG_CONF				= 0x0000000E;
		public const int CR_BUFFER_SMALL					= 0x0000001A;
		public const int CR_NO_SUCH_VALUE					= 0x00000025;
		public const int CR_INVALID_DATA					= 0x0000001F;

		/// <summary>
		/// Each flag group starts with a mask and is followed by the values the masked bits can
		/// take; for example (flags &amp; fMD_32_24) is either fMD_32 (2) or fMD_24 (0).
		/// </summary>
		public const int fMD_MemoryType						= 0x00000001;
		public const int fMD_ROM							= 0x00000000;
		public const int fMD_RAM							= 0x00000001;
		public const int fMD_32_24							= 0x00000002;
		public const int fMD_24								= 0x00000000;
		public const int fMD_32								= 0x00000002;
		public const int fMD_Prefetchable					= 0x00000004;
		public const int fMD_PrefetchDisallowed				= 0x00000000;
		public const int fMD_PrefetchAllowed				= 0x00000004;
		public const int fMD_Readable						= 0x00000008;
		public const int fMD_ReadAllowed					= 0x00000000;
		public const int fMD_ReadDisallowed					= 0x00000008;
		public const int fMD_CombinedWrite					= 0x00000010;
		public const int fMD_CombinedWriteDisallowed		= 0x00000000;
		public const int fMD_CombinedWriteAllowed			= 0x00000010;

		public const int fIOD_PortType						= 0x00000001;
		public const int fIOD_Memory						= 0x00000000;
		public const int fIOD_IO							= 0x00000001;

		public const int IOA_Local							= 0xff;

		/// <summary>
		/// Same mask-then-values pattern: (flags &amp; mDD_Width) gives 0, 1 or 2 for byte, word or
		/// dword width.
		/// </summary>
		public const int mDD_Width							= 0x00000003;
		public const int fDD_BYTE							= 0x00000000;
		public const int fDD_WORD							= 0x00000001;
		public const int fDD_DWORD							= 0x00000002;

		public const int mIRQD_Share						= 0x00000001;
		public const int fIRQD_Exclusive					= 0x00000000;
		public const int fIRQD_Share						= 0x00000001;
		public const int mIRQD_Edge_Level					= 0x00000002;
		public const int fIRQD_Level						= 0x00000000;
		public const int fIRQD_Edge							= 0x00000002;

		/// <summary>
		/// Sequential layout keeps the fields in declaration order when the object is laid out in
		/// unmanaged memory.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
		public class MEM_RANGE
		{
			public UInt64				MR_Align;
			public UInt32				MR_nBytes;
			public UInt64				MR_Min;
			public UInt64				MR_Max;
			public UInt32				MR_Flags;
			public UInt32				MR_Reserved;
		}

		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
		public class MEM_DES
		{
			public UInt32				MD_Count;
			public UInt32				MD_Type;
			public UInt64				MD_Alloc_Base;
			public UInt64				MD_Alloc_End;
			public UInt32				MD_Flags;
			public UInt32				MD_Reserved;
		}

		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
		public class IO_RANGE
		{
			public UInt64				IOR_Align;
			public UInt32				IOR_nPorts;
			public UInt64				IOR_Min;
			public UInt64				IOR_Max;
			public UInt32				IOR_RangeFlags;
			public UInt64				IOR_Alias;
		}

		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
		public class IO_DES
		{
			public UInt32				IOD_Count;
			public UInt32				IOD_Type;
			public UInt64				IOD_Alloc_Base;
			public UInt64				IOD_Alloc_End;
			public UInt32				IOD_DesFlags;
		}

		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
		public class DMA_RANGE
		{
			public UInt32				DR_Min;
			public UInt32				DR_Max;
			public UInt32				DR_Flags;
		}

		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
		public class DMA_DES
		{
			public UInt32				DD_Count;
			public UInt32				DD_Type;
			public UInt32				DD_Flags;
			public UInt32				DD_Alloc_Chan;
		}

		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
		public class IRQ_RANGE
		{
			public UInt32				IRQR_Min;
			public UInt32				IRQR_Max;
			public UInt32				IRQR_Flags;
		}

		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
		public class IRQ_DES
		{
			public UInt32				IRQD_Count;
			public UInt32				IRQD_Type;
			public UInt32				IRQD_Flags;
			public UInt32				IRQD_Alloc_Num;
			public UInt32				IRQD_Affinity;
		}

//----------------------------------------------------------------
//----------------------------------------------------------------

[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
class SP_DEVINFO_DATA 
{
    /// <summary>
    /// Passed as a class, so SetupDiEnumDeviceInfo receives a reference and fills DevInst in place,
    /// which OpenResources then hands to CM_Get_First_Log_Conf.
    /// </summary>
    public Int32 cbSize; 
    public Guid ClassGuid; 
    public Int32 DevInst;  // DEVINST handle 
    public UInt64 Reserved; 
}

//----------------------------------------------------------------
//----------------------------------------------------------------
		

		public static IntPtr FBufForRes;


		/// <summary>
		/// State shared by the three public methods: the open flag, the descriptor type being
		/// walked, the logical configuration handle, the device information set, the current and
		/// next descriptor handles, a flag telling ExtractResourceInfo there is nothing to read,
		/// and the last descriptor size.
		/// </summary>
		private static bool FResourceOpen=false;
		private static UInt32 FResourceType;
		private static UInt32 CurrConf;
		private static IntPtr FResDeviceInfoSet;
		private static UInt32 ResHandle;
		private static UInt32 PrevResHandle;
		private static bool FNoResourses;
		private static UInt32 sizeResFu;


/////////////////////////////////////////////////////////
//
//   Functions
//
/////////////////////////////////////////////////////////
    [DllImport("setupapi.dll")]
private static extern unsafe bool SetupDiClassGuidsFromNameA(String ClassN,
															ref Guid guids,
															UInt32  ClassNameSize,
															ref UInt32   ReqSize);

    [DllImport("setupapi.dll")]
private static extern unsafe IntPtr SetupDiGetClassDevsA(ref Guid ClassGuid,
														UInt32 Enumerator,
														IntPtr hwndParent, // handle to parent window
														UInt32 Flags); // function option control       

		//SetupDiEnumDeviceInfo
    [DllImport("setupapi.dll")]
private static extern unsafe bool SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet,
														UInt32 MemberIndex,
														SP_DEVINFO_DATA DeviceInfoData); // address of device information

		//SetupDiDestroyDeviceInfoList
    [DllImport("setupapi.dll")]
	private static extern unsafe bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

		//CM_Get_First_Log_Conf
	[DllImport("cfgmgr32.dll")]
	private static extern unsafe UInt32 CM_Get_First_Log_Conf(ref UInt32 Conf, 
															 UInt32 DevInst, 
															 UInt32 Flag);

		//CM_Free_Log_Conf_Handle
	[DllImport("cfgmgr32.dll")]
	private static extern unsafe UInt32 CM_Free_Log_Conf_Handle(UInt32 Conf);

		//CM_Get_Next_Res_Des
	[DllImport("cfgmgr32.dll")]
	private static extern unsafe UInt32 CM_Get_Next_Res_Des(ref UInt32 ResHandle,
															UInt32 CurrConf,
															UInt32 TypResource,
															UInt32 ptr,
															UInt32 Flag);

		//CM_Free_Res_Des_Handle
	[DllImport("cfgmgr32.dll")]
	private static extern unsafe UInt32 CM_Free_Res_Des_Handle(UInt32 handle);

		//CM_Get_Res_Des_Data_Size
	[DllImport("cfgmgr32.dll")]
	private static extern unsafe UInt32 CM_Get_Res_Des_Data_Size(ref UInt32 handle,
																 UInt32 ResHandle, 
																 UInt32 Flag);

		//CM_Get_Res_Des_Data
	[DllImport("cfgmgr32.dll")]
	private static extern unsafe UInt32 CM_Get_Res_Des_Data(UInt32 ResHandle,
															IntPtr buf,
															UInt32 size,
															UInt32 Flag);

/////////////////////////////////////////////////////////
//
//   Functions
//
/////////////////////////////////////////////////////////




public static unsafe bool OpenResources(UInt32 TypR, string ClassName, Int32 DeviceIndex)
{
	// A walk is already open; CloseResources must run first.
	if (FResourceOpen)
	{
		return false;
	}
	FBufForRes = IntPtr.Zero;
	// An unknown type still marks the walk open with no resources, so ExtractResourceInfo returns
	// -1 and CloseResources is still needed before the next Open.
	if ((TypR != ResType_Mem) &&
		(TypR != ResType_IO) &&
		(TypR != ResType_DMA) &&
		(TypR != ResType_IRQ) )
	{
		FResourceType = TypR;
		FResourceOpen = true;
		CurrConf = 0;
		FResDeviceInfoSet = IntPtr.Zero;
		ResHandle = 0;
		PrevResHandle = 0;
		FNoResourses = true;
		return false;
	}

	Guid[]				gu = new Guid[1];
	UInt32				k = 0;
	SP_DEVINFO_DATA		mas = new SP_DEVINFO_DATA();
	bool				result;

	// The first call passes a size of 0 to learn in k how many GUIDs the class name maps to; k
	// staying 0 means no class matched, and the walk is not marked open.
	result = SetupDiClassGuidsFromNameA(ClassName, ref gu[0], k, ref k);
	if (k == 0)
	{
		return false;
	}
	// A failed first call with k above 0 means the one-element array was too small, so it is
	// resized to k and the lookup repeated.
	if (!result)
	{
		gu = new Guid[k];
		result = SetupDiClassGuidsFromNameA(ClassName, ref gu[0], k, ref k);
		if (!result)
		{
			return false;
		}
		if (k == 0)
		{
			return false;
		}
	}
	// Only the first GUID is used; DIGCF_PRESENT limits the set to devices currently present.
	FResDeviceInfoSet = SetupDiGetClassDevsA(ref gu[0],
											0, 
											IntPtr.Zero,  // hwndParent,
											DIGCF_PRESENT);
	// An all-ones handle signals failure; the state becomes an open walk with no resources.
	if(FResDeviceInfoSet.ToInt32() == -1)
	{
		FResourceType = TypR;
		FResourceOpen = true;
		CurrConf = 0;
		FResDeviceInfoSet = IntPtr.Zero;
		ResHandle = 0;
		PrevResHandle = 0;
		FNoResourses = true;
		gu = null;
		return false;
	}

	mas.cbSize = sizIO_HEADER;
	mas.DevInst = 0;
	mas.ClassGuid = Guid.Empty;
	mas.Reserved = 0;		
	// DeviceIndex is the zero-based position among the class's present devices; an index past the
	// end makes the call fail and the device set is destroyed.
	result = SetupDiEnumDeviceInfo(FResDeviceInfoSet, (UInt32)DeviceIndex, mas);
	if (!result)
	{
		SetupDiDestroyDeviceInfoList(FResDeviceInfoSet);
		FResourceType = TypR;
		FResourceOpen = true;
		CurrConf = 0;
		FResDeviceInfoSet = IntPtr.Zero;
		ResHandle = 0;
		PrevResHandle = 0;
		FNoResourses = true;
		gu = null;
		return false;
	}


	CurrConf = 0;
	ResHandle = 0;

	UInt32		result32;
    
	// Flag 0x02 is tried first and 0x03 only when the device reports no configuration under it;
	// the handle lands in CurrConf, which CloseResources frees later.
	result32 = CM_Get_First_Log_Conf(ref CurrConf, (UInt32)mas.DevInst, 0x02);
	if (result32 == CR_NO_MORE_LOG_CONF)
	{
		result32 = CM_Get_First_Log_Conf(ref CurrConf, (UInt32)mas.DevInst, 0x03);
	}
	if (result32 != CR_SUCCESS)
	{
		SetupDiDestroyDeviceInfoList(FResDeviceInfoSet);
		FResourceType = TypR;
		FResourceOpen = true;
		CurrConf = 0;
		FResDeviceInfoSet = IntPtr.Zero;
		ResHandle = 0;
		PrevResHandle = 0;
		FNoResourses = true;
		gu = null;
		return false;
	}


	// Positions ResHandle on the first descriptor of type TypR; on success CurrConf,
	// FResDeviceInfoSet and ResHandle stay held until CloseResources.
	result32 = CM_Get_Next_Res_Des (ref ResHandle, CurrConf, TypR, 0, 0);
	if (result32 == CR_SUCCESS)
	{
		FResourceType = TypR;
		FResourceOpen = true;
		PrevResHandle = 0;
		FNoResourses = false;
		gu = null;
		return true;
	} 
	else 
	{
		// No descriptor of this type: the configuration handle and device set are released here,
		// yet the walk still counts as open.
		CM_Free_Log_Conf_Handle(CurrConf);
		SetupDiDestroyDeviceInfoList(FResDeviceInfoSet);
		FResourceType = TypR;
		FResourceOpen = true;
		CurrConf = 0;
		FResDeviceInfoSet = IntPtr.Zero;
		ResHandle = 0;
		PrevResHandle = 0;
		FNoResourses = true;
		gu = null;
		return false;
	}
}

/// <summary>
/// Frees the buffer even when no walk is open, then releases the descriptor, configuration and
/// device-set handles in that order; returns false only when nothing was open.
/// </summary>
public static unsafe bool CloseResources()
{
	if (FBufForRes != IntPtr.Zero)
	{
		Marshal.FreeHGlobal(FBufForRes);
		FBufForRes = IntPtr.Zero;
	}
	if (!FResourceOpen)
	{
		return false;
	}
	FResourceOpen = false;
	FResourceType = 0;
	if (ResHandle != 0)
	{
		CM_Free_Res_Des_Handle(ResHandle);
		ResHandle = 0;
	}
	if (CurrConf != 0)
	{
		CM_Free_Log_Conf_Handle(CurrConf);
		CurrConf = 0;
	}
	if (FResDeviceInfoSet != IntPtr.Zero)
	{
		SetupDiDestroyDeviceInfoList(FResDeviceInfoSet);
		FResDeviceInfoSet = IntPtr.Zero;
	}
	return true;
}

/// <summary>
/// Returns the byte size of the descriptor copied to FBufForRes, or a negative code: -1 no
/// resources, -2 walk already ended, -3 size query failed, -4 buffer too small, -5 read failed.
/// FBufForRes stays valid only until the next call or CloseResources.
/// </summary>
public static unsafe int	ExtractResourceInfo(ref bool NextResExist)
{
	UInt32		size;
	UInt32		result32;
	UInt32		handle = 0;

	// The previous call's buffer is freed before the next descriptor is read.
	if (FBufForRes != IntPtr.Zero)
	{
		Marshal.FreeHGlobal(FBufForRes);
	}
	FBufForRes = IntPtr.Zero;
	if (FNoResourses)
	{
		NextResExist = false;
		return -1;
	}

	if (ResHandle == 0)
	{
		NextResExist = false;
		return -2;
	}
	// The size arrives in handle and is kept in sizeResFu, which becomes the return value.
	result32 = CM_Get_Res_Des_Data_Size(ref handle, ResHandle, 0);
	if (result32 != CR_SUCCESS)
	{
		NextResExist = false;
		return -3;
	}
	sizeResFu = handle;
	FBufForRes = Marshal.AllocHGlobal(MAX_DEV_LEN);;
	size = sizeResFu;
	result32 = CM_Get_Res_Des_Data(ResHandle, FBufForRes, size, 0);
	if (result32 == CR_BUFFER_SMALL)
	{
		return -4;
	}
	if (result32 != CR_SUCCESS)
	{
		NextResExist = false;
		return -5;
	}

	UInt32			res;

	// Looks up the descriptor after the current one, then frees the current handle; on success the
	// next one becomes ResHandle, otherwise ResHandle becomes 0, so the following call returns -2.
	PrevResHandle = 0;
	res = CM_Get_Next_Res_Des (ref PrevResHandle, ResHandle, FResourceType, 0x00000000, 0x00000000);
	if (res == CR_SUCCESS)
	{
		NextResExist = true;
		CM_Free_Res_Des_Handle(ResHandle);
		ResHandle = PrevResHandle;
		PrevResHandle = 0;
	} 
	else
	{
		NextResExist = false;
		CM_Free_Res_Des_Handle(ResHandle);
		ResHandle = 0;
		PrevResHandle = 0;
	}
	// A caller loops while NextResExist is true, reading FBufForRes after each positive return
	// before calling again.
	return (int)sizeResFu;
}

	}
}

// Stand-in for the data types of the two camera SDKs (the native AlprSDK and VzClientSDK DLLs and
// their C# wrappers): the structs, enums and classes the program passes to and gets from the
// cameras. Only the types and fields the program uses; layouts are marshalable so the program's
// byte conversions (PLATE_INFO lists in Base64, charge rules packed into 64 bytes) work.
using System;
using System.Runtime.InteropServices;

namespace DeviceSDK
{
    /// <summary>
    /// Connection data of one camera (name, address, port, account, family).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DEVINFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szDevName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szIP;
        public ushort u16Port;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUser;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPwd;
        /// <summary>Camera family: 3 is driven through VzClientSDK, every other value through AlprSDK.</summary>
        public int lprDevType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szDevUid;
        public ushort uUseP2PConn;

        public void Init(string devName, string ip, ushort port, string user, string pwd, int lprDeviceType, string devUid, int useP2PConn)
        {
            szDevName = devName;
            szIP = ip;
            u16Port = port;
            szUser = user;
            szPwd = pwd;
            lprDevType = lprDeviceType;
            szDevUid = devUid;
            uUseP2PConn = (ushort)useP2PConn;
        }
    }

    /// <summary>Client type given to AlprSDK_ConnectDev.</summary>
    public enum EAPIClientType
    {
        EAPI_TYPE_DEV_DEFAULT = 0
    }

    /// <summary>
    /// Camera clock as AlprSDK_SetSysTime takes it: the year is counted from 2000.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PSYS_TIME
    {
        public byte year;
        public byte month;
        public byte day;
        public byte hour;
        public byte minute;
        public byte second;
    }

    /// <summary>Date of a plate list entry.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct XDate
    {
        public ushort nYear;
        public byte nMonth;
        public byte nDay;
    }

    /// <summary>
    /// One entry of a camera's white, black or monthly plate list: 64 bytes, the plate at 0,
    /// the start date at 16 and the end date at 20 (their 2-byte years are the fields the
    /// program byte-swaps when it decodes a list from the platform).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PLATE_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szPlate;
        public XDate tStartDate;
        public XDate tEndDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string szRemark;
    }

    /// <summary>The tables a camera keeps (names as the program uses them).</summary>
    public enum DATA_TABLE_TYPE_E
    {
        /// <summary>临时车收费规则</summary>
        DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE = 0,
        /// <summary>收费种类</summary>
        DATA_TABLE_TYPE_GEN_CHARGE_RULE = 1,
        /// <summary>入出场记录</summary>
        DATA_TABLE_TYPE_RECORD_INOUT_HISTORY = 2,
        /// <summary>收费记录</summary>
        DATA_TABLE_TYPE_CHARGE_HISTORY = 3,
        /// <summary>结束标记</summary>
        DATA_TABLE_TYPE_END = 4
    }

    /// <summary>Offline parameters of a camera (the fields the program reads and writes).</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct POfflineParam
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sServerIP;
        public uint nServerPort;
        public uint nParkID;
        public byte nRecordIsCover;
        public byte nParkInOutFlag;
        public byte nMonthcarAlarmDays;
        public byte nRecognitionAccuracy;
        public byte nRecordMatchAccuracy;
        public byte nMonthCarToTempcarFlag;
        public byte nMonthCarOpenType;
        public byte nTempCarOpenType;
        public float fMinCharge;
        public byte nTempCarEnterFlag;
        public uint nSyncTimeFromMaster;
        public byte nOnlineFlag;
        public byte nOneChannelMode;
        public uint nOneChannelWaitTime;
        public uint nNormalModeWaitTime;
        public byte nMinChargeFlag;
        public byte nDisplayRefreshInterval;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sPropertyLogo;
        public byte nScreenType;
        public byte nZeroQuickOut;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string nReserve;
    }

    /// <summary>Temporary car charge rule: free minutes, daily cap and the charge kinds it uses.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TempCarChargeRule
    {
        public uint id;
        public uint FreeMinutes;
        public byte IncludeFreeMinFlag;
        public byte CrosstimeSpitFlag;
        public float MaxFeePerDay;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public uint[] GenChargeRuleIDs;
    }

    /// <summary>Charge kind: its mode (ChargeMode) and the mode's rule packed in 64 bytes.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct GenChargeRule
    {
        public uint id;
        public uint eMode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] rule;
    }

    /// <summary>Rule of ChargeMode.PAYPER_MODE: a time zone of the day (hhmm) with a unit price.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TimezoneRule
    {
        public uint StartTime;
        public uint EndTime;
        public byte PayPerViewFlag;
        public uint UnitTimeMin;
        public float UnitTimeCharge;
        public float MaxCharge;
    }

    /// <summary>Rule of ChargeMode.CYCLE_MODE: from Min minutes on, a unit price per UnitTimeMin.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PeriodRule
    {
        public uint Min;
        public byte PayPerViewFlag;
        public uint UnitTimeMin;
        public float UnitTimeCharge;
        public float MaxCharge;
    }

    /// <summary>Modes of GenChargeRule.eMode (constants, so they can be case labels of a uint switch).</summary>
    public static class ChargeMode
    {
        /// <summary>按时段收费</summary>
        public const uint PAYPER_MODE = 1;
        /// <summary>按周期收费</summary>
        public const uint CYCLE_MODE = 2;
    }

    /// <summary>One stored in/out record of a camera.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TRecordInOutLog
    {
        public uint id;
        /// <summary>Seconds since 2000-01-01 counted with 31-day months (StaticHelper.OldDecodeTime).</summary>
        public uint TimeSecond;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string CarNumber;
        public uint CardNo;
        /// <summary>1 in, 2 out</summary>
        public byte InOutState;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string EventAddr;
        /// <summary>1 合法车，2 非法车，3 未知车 ...</summary>
        public byte EventType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string PhotoPath;
        public byte IsUploadFlag;
        public byte IsLeave;
        public uint InID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string InAddr;
    }

    /// <summary>One stored charge record of a camera.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TChargeLog
    {
        public uint id;
        public uint InID;
        public uint OutID;
        public float ReceivableAmount;
        public float DiscountAmount;
        public float ActualAmount;
        public uint CarTypeID;
        /// <summary>Same encoding as TRecordInOutLog.TimeSecond.</summary>
        public uint ChargeTime;
        public uint InSrcID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string InAddr;
    }

    /// <summary>Versions a camera reports.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DEV_VER_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Algorithm_Ver;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Firm_Ver;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string SDK_Ver;
    }

    /// <summary>One camera found by a device search (AlprSDK_SearchAllCameras).</summary>
    public class CallBack_DeviceInfoVO
    {
        public string pDeviceName = "";
        public string pIP = "";
        public int nDeviceType;
        public string macAddr = "";
        public ushort wPortWeb;
        public ushort wPortListen;
        public string pSubMask = "";
        public string pGateway = "";
        public string pMultiAddr = "";
        public string pDnsAddr = "";
        public ushort wMultiPort;
        public int nChannelNum;
        public int nFindCount;
        public int dwDeviceID;
    }
}

/*
 * Defines the message classes exchanged with the platform and with parking devices: plates,
 * shifts, charging, gate events, device settings and images, mostly public fields defaulting to
 * empty strings and zeros. A few hold logic. BlackWhiltMonthPlateJSon converts between a Base64
 * string and a PLATE_INFO array by fixed-size marshalling; DeviceSetDataJSon.obj parses semicolon-
 * and comma-delimited charge-rule text into rule structs, and SendDeviceDataJSon.GetStringData
 * writes those structs back in the field order the parser reads. The entry and exit record classes
 * wrap backing fields and add read-only properties that format times and amounts for display.
 */
using DeviceSDK;
using Model;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace CyriNex
{
    /// <summary>
    /// 更新黑名单、月租车
    /// </summary>
    public class BlackWhiltMonthPlateJSon
    {
        /// <summary>
        /// 车牌类型 1 月租车 2黑名单
        /// </summary>
        public E_PlateType type;
        /// <summary>
        /// 黑名单或者月租车集合  DeviceSDK.PLATE_INFO[] base64
        /// </summary>
        public String plateList;

        /// <summary>
        /// Base64 view of plateList as PLATE_INFO records laid end to end, each
        /// Marshal.SizeOf(PLATE_INFO) bytes long; the getter decodes and the setter re-encodes on
        /// every access, so two reads give two separate arrays.
        /// </summary>
        public PLATE_INFO[] plateLists
        {
            get
            {
              
                // Empty and null text both yield null rather than an empty array; text that is not
                // valid Base64 makes Convert.FromBase64String throw FormatException.
                if ("".Equals(plateList) || string.Empty.Equals(plateList) || null == plateList)
                    return null;
                Type strut = default(PLATE_INFO).GetType();
                int structLength = Marshal.SizeOf(strut);
                byte[] temp = Convert.FromBase64String(plateList);
                // Integer division drops trailing bytes that do not fill a whole record: with a
                // 40-byte struct, for example, 100 decoded bytes give count 2 and the last 20
                // bytes are ignored.
                int count = temp.Length / structLength;
                PLATE_INFO[] plates = new PLATE_INFO[count];
                for (int i = 0; i < count; i++)
                {
                    // Copying each record into its own buffer lets the byte exchanges below edit
                    // it without touching the decoded array temp.
                    byte[] tmep2 = new byte[structLength];
                    // Exchanges the bytes at offsets 16 and 17, then 20 and 21, inside each record
                    // before conversion; every record must therefore be at least 22 bytes long, or
                    // the indexing throws IndexOutOfRangeException.
                    Array.Copy(temp, i * structLength, tmep2, 0, structLength); byte a = tmep2[16];
                    tmep2[16] = tmep2[17];
                    tmep2[17] = a;
                    byte b = tmep2[20];
                    tmep2[20] = tmep2[21];
                    tmep2[21] = b;
                    PLATE_INFO t = (PLATE_INFO)ToolfunOperation.BytesToStuct(tmep2, strut);
                    plates[i] = t;
                }
                return plates;
            }
            // Serializes each PLATE_INFO to exactly structLength bytes at offset i * structLength
            // and stores the Base64 of the whole buffer in plateList; a null value throws
            // NullReferenceException at list.Length, and count and type keep their previous
            // values.
            set
            {
                Type strut = default(PLATE_INFO).GetType();
                int structLength = Marshal.SizeOf(strut);

                PLATE_INFO[] list = value;
                byte[] plateListAll = new byte[structLength * list.Length];
                for (int i = 0; i < list.Length; i++)
                {
                    byte[] mm = ToolfunOperation.StructureToByteArray(list[i], structLength);
                    Array.Copy(mm, 0, plateListAll, i * structLength, structLength);
                }
                // 将Byte[]类型转换为Base64类型  
                plateList = Convert.ToBase64String(plateListAll);
            }
        }

        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        /// 
        public string deviceIp = "";
         /// <summary>
        /// 车牌数量
        /// </summary>
         public int count = 0;
       
        /// <summary>
        /// plateList stays null after construction, so plateLists reads as null until text is
        /// assigned.
        /// </summary>
        public BlackWhiltMonthPlateJSon()
        { }

    }

    /// <summary>
    /// 更新黑名单、月租车
    /// </summary>
    public class BlackWhiltMonthPlateSendJSon
    {
        /// <summary>
        /// 车牌类型 1 月租车 2黑名单
        /// </summary>
        public E_PlateType type;
        /// <summary>
        /// 黑名单或者月租车集合  
        /// </summary>
        public DeviceSDK.PLATE_INFO[] plateList;

        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        /// 
        public string deviceIp = "";
        /// <summary>
        /// 车牌数量
        /// </summary>
        public int count = 0;

        /// <summary>
        /// plateList starts null; this class holds the PLATE_INFO records as an array, whereas
        /// BlackWhiltMonthPlateJSon holds the same records as Base64 text.
        /// </summary>
        public BlackWhiltMonthPlateSendJSon()
        { }

    }

    /// <summary>
    /// Shift summary with identifiers and names as strings, start and end times as Int64, counts as
    /// int and money as double, all starting empty or zero; WatchhouseLoginReturnJSon embeds one of
    /// these.
    /// </summary>
    public class ChangeShiftJSon
    {
        /// <summary>
        /// //班次定义ID
        /// </summary>
        public string dutyId = "";
        /// <summary>
        /// 班次名称
        /// </summary>
        public string dutyName = "";
        /// <summary>
        /// 工作记录编码
        /// </summary>
        public string workRecordId = "";
        /// <summary>
        /// 班次开始时间
        /// </summary>
        public Int64 dutyStartTime = 0;
        /// <summary>
        /// 班次结束时间
        /// </summary>
        public Int64 dutyEndTime = 0;
        /// <summary>
        /// 手动抬杆次数
        /// </summary>
        public int openByHandNum = 0;
        /// <summary>
        /// 免费放行次数
        /// </summary>
        public int freeoutCarNum = 0;
        /// <summary>
        /// 折扣金额
        /// </summary>
        public double discountAmount = 0;

        /// <summary>
        /// 营业额
        /// </summary>
        public double turnover = 0;

        /// <summary>
        /// 班次名称
        /// </summary>
        public string shiftDefinitionName ="";
    }

    /// <summary>
    /// Repeats every ChangeShiftJSon field by declaration rather than inheritance and adds
    /// advanceAmount, actualAmount and totalAmount, so neither type can be assigned to a variable
    /// of the other.
    /// </summary>
    public class SaveChangeShiftJSon
    {
        /// <summary>
        /// //班次定义ID
        /// </summary>
        public string dutyId = "";
        /// <summary>
        /// 班次名称
        /// </summary>
        public string dutyName = "";
        /// <summary>
        /// 工作记录编码
        /// </summary>
        public string workRecordId = "";
        /// <summary>
        /// 班次开始时间
        /// </summary>
        public Int64 dutyStartTime = 0;
        /// <summary>
        /// 班次结束时间
        /// </summary>
        public Int64 dutyEndTime = 0;
        /// <summary>
        /// 手动抬杆次数
        /// </summary>
        public int openByHandNum = 0;
        /// <summary>
        /// 免费放行次数
        /// </summary>
        public int freeoutCarNum = 0;
        /// <summary>
        /// 折扣金额
        /// </summary>
        public double discountAmount = 0;

        /// <summary>
        /// 营业额
        /// </summary>
        public double turnover = 0;

        /// <summary>
        /// 班次名称
        /// </summary>
        public string shiftDefinitionName = "";
        /// <summary>
        /// 预支款
        /// </summary>
        public double advanceAmount = 0;
        /// <summary>
        /// 实收款
        /// </summary>
        public double actualAmount = 0;
        /// <summary>
        /// 应交款
        /// </summary>
        public double totalAmount = 0; 
    }

    /// <summary>
    /// Carries device table text in dataBuf, tagged by type; the obj property converts that text
    /// into charge-rule structs only for DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE and
    /// DATA_TABLE_TYPE_GEN_CHARGE_RULE and returns null for every other type, including the default
    /// DATA_TABLE_TYPE_END.
    /// </summary>
    public class DeviceSetDataJSon
    {
        /// <summary>
        /// 获取数据对象
        /// </summary>
        public Object obj
        {
            // Parsing runs on every read, so each access returns a new object, and a malformed
            // field throws FormatException or OverflowException from the Parse calls rather than
            // returning null.
            get
            {
                // Only the empty string stops here; a null dataBuf passes this test, is rejected
                // inside each charge-rule case and reaches default for the other types.
                if ("".Equals(dataBuf))
                    return null;
                // The text carries no marker of which table it holds; type alone decides which
                // layout is parsed.
                switch (type)
                {
                    case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE:
                        {
                            if ("".Equals(dataBuf) || string.Empty.Equals(dataBuf) || null == dataBuf)
                                return null;
                            // mCont is the read cursor into fields; every Parse call below
                            // consumes exactly one field in a fixed order.
                            int mCont = 0;
                            // Removing all semicolons drops the record's closing ';' before the
                            // comma split. For example "7,30,1,0,50,3,4;" gives id 7, FreeMinutes
                            // 30, IncludeFreeMinFlag 1, CrosstimeSpitFlag 0, MaxFeePerDay 50, and
                            // GenChargeRuleIDs starting 3, 4 with the remaining 14 slots at 0.
                            string[] fields = dataBuf.Replace(";", "").Split(',');
                            TempCarChargeRule rule = new TempCarChargeRule();
                            rule.id = UInt32.Parse(fields[mCont++]);
                            rule.FreeMinutes = UInt32.Parse(fields[mCont++]);
                            rule.IncludeFreeMinFlag = Byte.Parse(fields[mCont++]);
                            rule.CrosstimeSpitFlag = Byte.Parse(fields[mCont++]);
                            // float.Parse uses the current culture, so the decimal separator in
                            // the text must match the one float.ToString produced when it was
                            // written.
                            rule.MaxFeePerDay = float.Parse(fields[mCont++]);
                            // Always 16 slots: unused slots stay 0, and a 17th trailing ID makes
                            // the assignment below throw IndexOutOfRangeException.
                            rule.GenChargeRuleIDs = new UInt32[16];
                            int rulecont = 0;
                            while (mCont < fields.Length)
                            {
                                // IDs keep their text order, and rulecont ends as the number of
                                // IDs read.
                                rule.GenChargeRuleIDs[rulecont++] = UInt32.Parse(fields[mCont++]);
                            }
                            return rule;
                        }

                    case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE:
                        {
                            if ("".Equals(dataBuf) || string.Empty.Equals(dataBuf) || null == dataBuf)
                                return null;
                            // Drops the last character, expected to be the ';' after the final
                            // rule, then splits on ';' into one string per rule: "a;b;" becomes
                            // "a;b" and two rules. Text without that closing separator loses the
                            // last character of its last rule, and an empty segment such as in
                            // "a;;b;" fails in UInt32.Parse.
                            string[] rules = dataBuf.Substring(0, dataBuf.Length - 1).Split(';');
                            GenChargeRule[] genRules = new GenChargeRule[rules.Length];
                            int ruleIndex = 0;
                            foreach (string ruleText in rules)
                            {
                                // The cursor is reset for each rule because every rule is its own
                                // comma list.
                                int mCount = 0;
                                string[] fields = ruleText.Split(',');

                                var genRule = new GenChargeRule();
                                genRule.id = UInt32.Parse(fields[mCount++]);
                                // eMode decides how many more fields are read: PAYPER_MODE
                                // consumes six and CYCLE_MODE five; any other mode reads nothing
                                // further and leaves genRule.rule at its default.
                                genRule.eMode = UInt32.Parse(fields[mCount++]);

                                switch (genRule.eMode)
                                {
                                    case ChargeMode.PAYPER_MODE:
                                        {
                                            TimezoneRule rule = new TimezoneRule();
                                            // GetStringData writes StartTime and EndTime as
                                            // zero-padded four-digit text; UInt32.Parse drops the
                                            // padding, so "0930" reads back as 930.
                                            rule.StartTime = UInt32.Parse(fields[mCount++]);
                                            rule.EndTime = UInt32.Parse(fields[mCount++]);
                                            rule.PayPerViewFlag = Byte.Parse(fields[mCount++]);
                                            rule.UnitTimeMin = UInt32.Parse(fields[mCount++]);
                                            rule.UnitTimeCharge = float.Parse(fields[mCount++]);
                                            rule.MaxCharge = float.Parse(fields[mCount++]);
                                            // Packs the parsed TimezoneRule into the 64-byte
                                            // buffer held in genRule.rule; GetStringData unpacks
                                            // it as a TimezoneRule again only when eMode is
                                            // PAYPER_MODE, so the packed struct must agree with
                                            // eMode.
                                            genRule.rule = ToolfunOperation.StructureToByteArray(rule, 64);
                                        }
                                        break;
                                    case ChargeMode.CYCLE_MODE:
                                        {
                                            PeriodRule rule = new PeriodRule();
                                            rule.Min = UInt32.Parse(fields[mCount++]);
                                            rule.PayPerViewFlag = Byte.Parse(fields[mCount++]);
                                            rule.UnitTimeMin = UInt32.Parse(fields[mCount++]);
                                            rule.UnitTimeCharge = float.Parse(fields[mCount++]);
                                            rule.MaxCharge = float.Parse(fields[mCount++]);
                                            // PeriodRule uses the same 64-byte rule buffer as the
                                            // PAYPER_MODE case; only eMode tells which struct the
                                            // bytes hold.
                                            genRule.rule = ToolfunOperation.StructureToByteArray(rule, 64);
                                        }
                                        break;

                                }
                                // The array length equals the number of ';'-separated rules, and
                                // each rule keeps its position from the text.
                                genRules[ruleIndex++] = genRule;
                            }
                            return genRules;
                        }
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        public string deviceIp = "";
        /// <summary>
        /// 类型
        /// </summary>
        public DATA_TABLE_TYPE_E type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_END;
        /// <summary>
        /// 数量
        /// </summary>
        public int count = 0;
        /// <summary>
        /// 结构数据
        /// </summary>
        public string dataBuf = ""; 
    }

    /// <summary>
    /// Addresses entries of one device table by offset and count; its fields are the same as
    /// GetOfflineDeviceDataJSon's, but the two types are unrelated.
    /// </summary>
    public class DeviceDataJSon
    {
        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        public string deviceIp = "";
        /// <summary>
        /// 偏移量
        /// </summary>
        public int offset = 0;
        /// <summary>
        /// 获取数量
        /// </summary>
        public int count = 0;
        /// <summary>
        /// 类型 值见枚举 DATA_TABLE_TYPE_E
        /// </summary>
        public DATA_TABLE_TYPE_E type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_END;
    }


    /// <summary>
    /// Writes charge-rule structs in the semicolon and comma layout that DeviceSetDataJSon.obj
    /// parses; the layout follows this object's type field, not the runtime type of the argument,
    /// and GetStringData returns the text without storing it in dataBuf.
    /// </summary>
    public  class SendDeviceDataJSon
    {

        /// <summary>
        /// Returns "" for a null obj and for any type other than the two charge-rule tables; a
        /// non-null obj of the wrong class for type throws InvalidCastException at the cast.
        /// </summary>
        public string GetStringData(Object obj)
        {
            StringBuilder sb = new StringBuilder("");
            switch (type)
            {
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE:
                    {
                        if (obj == null)
                            return "";
                        TempCarChargeRule rule = (TempCarChargeRule)obj;
                        // Layout is id, FreeMinutes, IncludeFreeMinFlag, CrosstimeSpitFlag,
                        // MaxFeePerDay, then every GenChargeRuleIDs entry including zeros, closed
                        // by one ';'; with the 16-slot array the parser builds, that is 21
                        // comma-separated values. A null GenChargeRuleIDs throws
                        // NullReferenceException at Length.
                        sb.Append(rule.id.ToString());
                        sb.Append("," + rule.FreeMinutes.ToString());
                        sb.Append("," + rule.IncludeFreeMinFlag.ToString());
                        sb.Append("," + rule.CrosstimeSpitFlag.ToString());
                        sb.Append("," + rule.MaxFeePerDay.ToString());
                        for (int i = 0; i < rule.GenChargeRuleIDs.Length; i++)
                            sb.Append("," + rule.GenChargeRuleIDs[i].ToString());
                        sb.Append(";");
                    }
                    break;

                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE:
                    {
                        if (obj == null)
                            return "";
                        GenChargeRule[] rules = (GenChargeRule[])obj;


                        // Each GenChargeRule becomes "id,eMode,...;", so the text ends in ';',
                        // which the parser's Substring removes before splitting; an empty array
                        // yields "".
                        foreach (var rule in rules)
                        {
                            sb.Append(rule.id.ToString());
                            sb.Append("," + rule.eMode.ToString());
                            switch (rule.eMode)
                            {
                                case ChargeMode.PAYPER_MODE:
                                    {
                                        TimezoneRule pp = new TimezoneRule();
                                        // The new TimezoneRule only supplies its Type to
                                        // BytesToStuct; the returned object replaces it.
                                        pp = (TimezoneRule)ToolfunOperation.BytesToStuct(rule.rule, pp.GetType());
                                        // StartTime and EndTime pass through getTimeStr, so 800 is
                                        // written as "0800"; the other numbers use plain ToString
                                        // under the current culture.
                                        sb.Append("," + getTimeStr(pp.StartTime));
                                        sb.Append("," + getTimeStr(pp.EndTime));
                                        sb.Append("," + pp.PayPerViewFlag.ToString());
                                        sb.Append("," + pp.UnitTimeMin.ToString());
                                        sb.Append("," + pp.UnitTimeCharge.ToString());
                                        sb.Append("," + pp.MaxCharge.ToString());
                                    }
                                    break;
                                case ChargeMode.CYCLE_MODE:
                                    {
                                        PeriodRule pp = new PeriodRule();
                                        pp = (PeriodRule)ToolfunOperation.BytesToStuct(rule.rule, pp.GetType());

                                        // One comma before each field, in the order the
                                        // parser in DeviceSetDataJSon.obj reads them.
                                        sb.Append("," + pp.Min.ToString());
                                        sb.Append("," + pp.PayPerViewFlag.ToString());
                                        sb.Append("," + pp.UnitTimeMin.ToString());
                                        sb.Append("," + pp.UnitTimeCharge.ToString());
                                        sb.Append("," + pp.MaxCharge.ToString());
                                    }
                                    break;

                            }
                            // One ';' closes every rule, including a rule whose eMode matched
                            // neither case and so wrote only id and eMode.
                            sb.Append(";");
                        }

                    }
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Left-pads the decimal text of time with zeros to four characters: 5 gives "0005", 930
        /// gives "0930", 1200 stays "1200". A value with five or more digits matches no case and
        /// returns the initial empty string.
        /// </summary>
        String getTimeStr(UInt32 time)
        {
            String ss = "";
            String a = time.ToString();
            switch (a.Length)
            {
                case 1:
                    {
                        ss = "000" + a;
                    }
                    break;
                case 2:
                    {
                        ss = "00" + a;
                    }
                    break;
                case 3:
                    {
                        ss = "0" + a;
                    }
                    break;
                case 4:
                    {
                        ss = a;
                    }
                    break;
            }
            return ss;
        }

        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        public string deviceIp ="";
        /// <summary>
        /// 类型
        /// </summary>
        public DATA_TABLE_TYPE_E type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_END;
        /// <summary>
        /// 数量
        /// </summary>
        public int count=0;
        /// <summary>
        /// 结构数据
        /// </summary>
        public string dataBuf = ""; 
    }

    /// <summary>
    /// 请求出入记录
    /// </summary>
    public  class GetEntryAndExitDetailsJSon
    {
        /// <summary>
        /// 查询状态:0-最近，1-下条，2-上条
        /// </summary>
        public string state = "";
        /// <summary>
        /// 车辆记录ID
        /// </summary>
        public string recordId = "";
    }

    /// <summary>
    /// 请求出入记录返回
    /// </summary>
    public class EntryAndExitDetailsJSon
    {
        /// <summary>
        /// 是否授权:true-授权车辆
        /// </summary>
        public bool isAuth=false;
        /// <summary>
        /// 车牌号码
        /// </summary>
        public string carNumber="";
        /// <summary>
        /// 授权人
        /// </summary>
        public string authName="";
        /// <summary>
        /// 有效期
        /// </summary>
        public Int64 validityPeriod=0;
        /// <summary>
        /// 车位名称
        /// </summary>
        public string spaceName="";
        /// <summary>
        /// 入场时间
        /// </summary>
        public Int64 checkinTime=0;
        /// <summary>
        /// 入场通道
        /// </summary>
        public string pavilioIn="";
        /// <summary>
        /// 出场时间
        /// </summary>
        public Int64 checkouTime=0;
        /// <summary>
        /// 出场通道
        /// </summary>
        public string pavilioOut="";
        /// <summary>
        /// 收费
        /// </summary>
        public double charge=0;
        /// <summary>
        /// 入场图片
        /// </summary>
        public string photoDataIn="";
        /// <summary>
        /// 入场图片信息
        /// </summary>
        public string photoDataInMsg="";
        /// <summary>
        /// 出场图片
        /// </summary>
        public string photoDataOut="";
        /// <summary>
        /// 出场图片信息
        /// </summary>
        public string photoDataOutMsg="";
    }

    /// <summary>
    /// 限制入场部分
    /// </summary>
    public class LimitInModeJSon
    {
        /// <summary>
        /// ；间隔,车道编号
        /// </summary>
        public string channelIds="";
        /// <summary>
        /// 限制出入
        /// </summary>
        public string limitlnChannelIds="";
    }

    public class GetOfflineDeviceDataJSon
    {
        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        public string deviceIp = "";
        /// <summary>
        /// 偏移量
        /// </summary>
        public int offset = 0;
        /// <summary>
        /// 获取数量
        /// </summary>
        public int count = 0;
        /// <summary>
        /// 类型 值见枚举DATA_TABLE_TYPE_E
        /// </summary>
        public DATA_TABLE_TYPE_E type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_END;
    }

    /// <summary>
    /// Pairs a device address and table type with an untyped payload; nothing here ties the
    /// payload's class to type, so a reader must check type before casting _params.
    /// </summary>
    public class OfflineDeviceDataJSon
    {
        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        public string deviceIp = "";
        /// <summary>
        /// 类型 值见枚举DATA_TABLE_TYPE_E
        /// </summary>
        public DATA_TABLE_TYPE_E type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_END;

        /// <summary>
        /// The leading underscore is needed because params is a C# keyword; the field stays null
        /// until assigned.
        /// </summary>
        public object _params;

    }

    /// <summary>
    /// 进场记录列表
    /// </summary>
    public class PartInHeadNoteJSon
    {        
        /// <summary>
        /// page, size and total are plain counters with nothing tying them to data.Count.
        /// </summary>
        public int page = 0;
        public int size = 0;
        public int total = 0;
        /// <summary>
        /// data starts as an empty list rather than null, so it can be enumerated or appended to
        /// without a null check.
        /// </summary>
        public List<PartInNoteJSon> data = new List<PartInNoteJSon>();
    }

    /// <summary>
    /// 进场记录内容
    /// </summary>
    public class PartInNoteJSon
    {
        /// <summary>
        /// 车牌号
        /// </summary>
        public string carNumber
        {
            get
            { return m_carNumber; }
            set
            { m_carNumber = value; }
        }

        /// <summary>
        /// 车辆类型
        /// </summary>
        public string carTypeName
        {
            get
            { return m_carTypeName; }
            set
            { m_carTypeName = value; }
        }

        /// <summary>
        /// 入场时间
        /// </summary>
        private Int64 m_checkinTime = 0;
        public Int64 checkinTime
        {
            get
            {
                return m_checkinTime;
            }
            set
            {
                m_checkinTime = value;
            }
        }

        /// <summary>
        /// 入场时间字符串
        /// </summary>
        public string checkinTimeStr
        {
            get
            {
                // No zero check here, unlike the time strings in PartOutNoteJSon, so a checkinTime
                // of 0 is still converted by StaticHelper.JavaToCSharpTime and formatted; HH gives
                // a 24-hour clock.
                return StaticHelper.JavaToCSharpTime(m_checkinTime).ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 入场通道
        /// </summary>
        public string channelName
        {
            get
            { return m_channelName; }
            set
            { m_channelName = value; }
        }

        /// <summary>
        /// 入场图片区域  入场图片
        /// </summary>
        public string photoPath
        {
            get
            { return m_photoPath; }
            set
            { m_photoPath = value; }
        }

        /// <summary>
        /// 进场记录ID
        /// </summary>
        public string recordinId
        {
            get { return m_recordinId; }
            set { m_recordinId = value; }
        }
        #region 参数对应 Model

        /// <summary>
        /// The backing fields start as empty strings, so the wrapping properties return null only
        /// if null is assigned.
        /// </summary>
        private string m_carNumber = "";
        
        private string m_carTypeName = "";

        private string m_channelName = "";

        private string m_photoPath = "";

        private string m_recordinId = "";
        #endregion
    }

    /// <summary>
    /// 出场记录列表
    /// </summary>
    public class PartOutHeadNoteJSon
    {
        public int page = 0;
        public int size = 0;
        public int total = 0;
        public List<PartOutNoteJSon> data = new List<PartOutNoteJSon>();
    }

    /// <summary>
    /// 出场记录
    /// </summary>
    public  class PartOutNoteJSon
    {
        private string m_carNumber = "";

        private string m_carTypeName = "";

        /// <summary>
        /// 车牌号
        /// </summary>
        public string carNumber
        {
            get
            { return m_carNumber; }
            set
            { m_carNumber = value; }
        }

        /// <summary>
        /// 车辆类型
        /// </summary>
        public string carTypeName
        {
            get
            { return m_carTypeName; }
            set
            { m_carTypeName = value; }
        }

        /// <summary>
        /// 入场时间
        /// </summary>
        private Int64 m_checkinTime = 0;
        public Int64 checkinTime
        {
            get
            {
                return m_checkinTime;
            }
            set
            {
                m_checkinTime = value;
            }
        }

        /// <summary>
        /// 入场时间
        /// </summary>
        public string checkInTimeStr
        {
            get
            {
                // A zero time yields an empty string; any other value is converted by
                // StaticHelper.JavaToCSharpTime and shown as year-month-day and 24-hour time.
                return checkinTime == 0 ? "" : StaticHelper.JavaToCSharpTime(checkinTime).ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 出场时间
        /// </summary>
        private Int64 m_checkoutTime = 0;
        public Int64 checkoutTime
        {
            get
            {
                return m_checkoutTime;
            }
            set
            {
                m_checkoutTime = value;
            }
        }

        /// <summary>
        /// 出场时间
        /// </summary>
        public string checkOutTimeStr
        {
            get
            {
                // The same zero rule as checkInTimeStr, applied to checkoutTime.
                return checkoutTime == 0 ? "" : StaticHelper.JavaToCSharpTime(checkoutTime).ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 总收费
        /// </summary>
        private double m_charge = 0;
        public double charge
        {
          get
            {
                return m_charge;
            }
            set
            {
                m_charge = value;
            }
        }

        /// <summary>
        /// 总收费
        /// </summary>
        public String chargeStr
        {
            get
            {
                // Always two decimals: 12.5 shows as "12.50" and 3.456 rounds to "3.46"; the
                // decimal separator follows the current culture.
                return charge.ToString("0.00");
            }
        }

        /// <summary>
        /// Defaults to e_GeneralNote; this enum is stored separately from the string _event below,
        /// and setting one does not change the other.
        /// </summary>
        private E_EventType m_eventType = E_EventType.e_GeneralNote;
        public E_EventType eventType
        {
            get { return m_eventType; }
            set { m_eventType = value; }
        }

        /// <summary>
        /// 应收金额
        /// </summary>
         private double m_amountReceivable = 0;
        public double amountReceivable
        {
            get
            {
                return m_amountReceivable;
            }
            set
            {
                m_amountReceivable = value;
            }
        }

        /// <summary>
        /// 应收金额
        /// </summary>
        public String amountReceivableStr
        {
            get
            {
                // Same two-decimal pattern as chargeStr; amountReceivable, discountAmount and
                // reliefAmount are each formatted from their own field, with no arithmetic between
                // them.
                return amountReceivable.ToString("0.00");
            }
        }

        /// <summary>
        /// 优惠金额
        /// </summary>
        private double m_discountAmount = 0;
        public double discountAmount
        {
            get
            {
                return m_discountAmount;
            }
            set
            {
                m_discountAmount = value;
            }
        }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public string discountAmountStr
        {
            get
            {
                return discountAmount.ToString("0.00");
            }
        }

        /// <summary>
        /// 减免金额
        /// </summary>
         private double m_reliefAmount = 0;
        public double reliefAmount
        {
            get { return m_reliefAmount; }
            set { m_reliefAmount = value; }
        }

        /// <summary>
        /// 减免金额
        /// </summary>
        public string reliefAmountStr
        {
            get
            { return reliefAmount.ToString("0.00"); }
        }

        /// <summary>
        /// 支付方式
        /// </summary>
         private E_PaymentMethod m_paymentMethod = E_PaymentMethod.E_PAYMENT_CASH;
        public E_PaymentMethod paymentMethod
        {
            get { return m_paymentMethod; }
            set { m_paymentMethod = value; }
        }

        /// <summary>
        /// 入场抓拍
        /// </summary>
         private string m_photoDataIn = "";
        public string photoDataIn
        {
            get { return m_photoDataIn; }
            set { m_photoDataIn = value; }
        }

        /// <summary>
        /// 出场抓拍
        /// </summary>
         private string m_photoDataOut = "";
        public string photoDataOut
        {
            get { return m_photoDataOut; }
            set { m_photoDataOut = value; }
        }

        /// <summary>
        /// 哪块计费器结算
        /// </summary>
         private string m_metterId = "";
        public string metterId
        {
            get { return m_metterId; }
            set { m_metterId = value; }
        }

        /// <summary>
        /// 事件类型
        /// </summary>
         private string _m_event = "";
        /// <summary>
        /// The leading underscore is needed because event is a C# keyword.
        /// </summary>
        public string _event
        {
            get { return _m_event; }
            set { _m_event = value; }
        }


        /// <summary>
        /// 支付方式
        /// </summary>
        private string m_paymentName = "";
        /// <summary>
        /// Text kept apart from the paymentMethod enum, which defaults to E_PAYMENT_CASH; assigning
        /// one leaves the other unchanged.
        /// </summary>
        public string paymentName
        {
            get { return m_paymentName; }
            set { m_paymentName = value; }
        }
    }

    /// <summary>
    /// Wraps a device address and its parameter block; _params is created along with the object, so
    /// it is non-null unless reassigned.
    /// </summary>
    public class POfflineParamJSon
    {
        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        public string deviceIp="";

        /// <summary>
        /// The underscore is needed because params is a C# keyword; unlike
        /// OfflineDeviceDataJSon._params this one is typed and created eagerly.
        /// </summary>
        public POfflineParamInfoJSon _params = new POfflineParamInfoJSon();
    }

    /// <summary>
    /// Every numeric field starts at its type's maximum (255 for Byte, UInt32.MaxValue,
    /// float.MaxValue for MinCharge) and every string at empty, so a new instance holds no zeros.
    /// </summary>
    public class POfflineParamInfoJSon
    {
        public string ServerIP = "";
        public UInt32 ServerPort = 0;
        public string Handle = "";
        public string ParkID = "";
        public Byte RecordIsCover = 255;
        public Byte ParkInOutFlag = 255;
        public Byte MonthcarAlarmDays = 255;
        public Byte RecognitionAccuracy = 255;
        public Byte RecordMatchAccuracy = 255;
        public Byte MonthCarToTempcarFlag = 255;
        public Byte MonthCarOpenType = 255;
        public Byte TempCarOpenType = 255;
        public float MinCharge = float.MaxValue;
        public Byte TempCarForbiddenFlag = 255;
        public UInt32 SyncTimeFromMaster = UInt32.MaxValue;
        public Byte OnlineFlag = 255;
        public Byte OneChannelMode = 255;
        public UInt32 OneChannelWaitTime = UInt32.MaxValue;
        public UInt32 NormalModeWaitTime = UInt32.MaxValue;
        public Byte MinChargeFlag = 255;
        public Byte DisplayRefreshInterval = 255;
        public String PropertyLogo = "";
        public Byte ScreenType = 255;
        public Byte ZeroQuickOut = 255;
        public String Reserve = "";
 
    }

    /// <summary>
    /// 设备复位
    /// </summary>
    public class DeviceResetJSon
    {
        /// <summary>
        /// 设备IP
        /// </summary>
        public String deviceIp = "";
        /// <summary>
        /// 复位类型
        /// </summary>
        public E_ResetType type;
    }

    /// <summary>
    /// 车牌号码搜索 发送
    /// </summary>
    [Serializable]
    public  class SearchCarNumJSon
    {
        /// <summary>
        /// 车牌号码
        /// </summary>
        public string carNumber = "";
        /// <summary>
        /// 通道Id
        /// </summary>
        public string channelId = "";
    }

    /// <summary>
    /// 车牌号码搜索 返回
    /// </summary>
    [Serializable]
    public  class SearchCarNumReturnJSon
    {
        /// <summary>
        /// 车辆ID
        /// </summary>
        public string checkinId = "";
        /// <summary>
        /// 车牌号码
        /// </summary>
        public string carNumber = "";
        /// <summary>
        /// 车辆类型Id
        /// </summary>
        public string carTypeId = "";
        /// <summary>
        /// 车辆类型
        /// </summary>
        public string carTypeName = "";
        /// <summary>
        /// 入场时间
        /// </summary>
        public long checkinTime = 0;
        /// <summary>
        /// 入场通道
        /// </summary>
        public string placeEntry = "";
        /// <summary>
        /// 照片路径
        /// </summary>
        public string photoPath = "";
    }

    /// <summary>
    /// 手动纠正免费出场 json
    /// </summary>
    [Serializable]
    public class ManualCorrectFreeJSon
    {
        /// <summary>
        /// The four manual-correction classes all carry carNumber, photoPath and devIp, but each is
        /// declared on its own with its own field order and extra fields.
        /// </summary>
        public string channelId = "";
        public string carNumber = "";
        public bool isManual = false;
        public string manualId = "";
        public string photoPath = "";
        public string devIp = "";
    }

    /// <summary>
    /// 手动纠正收费出场 json
    /// </summary>
    [Serializable]
    public class ManualCorrectChargeJSon
    {
        public string carNumber = "";
        public string devIp = "";
        public bool isManual = false;
        public string manualId = "";
        public string channelId = "";
        public string photoPath = "";
    }

    /// <summary>
    /// 手动纠正计费器结算 json
    /// </summary>
    [Serializable]
    public class ManualCorrectFeeJSon
    {
        public string carNumber = "";
        /// <summary>
        /// isManual is a string in this class, whereas ManualCorrectFreeJSon,
        /// ManualCorrectChargeJSon and ManualCorrectJSon declare it as bool.
        /// </summary>
        public string isManual = "";
        /// <summary>
        /// parkingFee is also text rather than a number.
        /// </summary>
        public string parkingFee = "";
        public string photoPath = "";
        public string devIp = "";
        public string pavilioIp = "";
    }

    /// <summary>
    /// 手动纠正 json
    /// </summary>
    [Serializable]
    public class ManualCorrectJSon
    {
        /// <summary>
        /// Holds every field of ManualCorrectFreeJSon plus checkinId, declared separately rather
        /// than inherited.
        /// </summary>
        public string checkinId = "";
        public string carNumber = "";
        public bool isManual = false;
        public string manualId = "";
        public string photoPath = "";
        public string devIp = "";
        public string channelId = "";
    }

    /// <summary>
    /// 设备上传json
    /// </summary>
    [Serializable]
    public class UpLoadDeviceJSon
    {
        public int lprDevType;
        public string deviceName = "";
        public string ip = "";
        /// <summary>
        /// Ports are UInt16, so they range from 0 to 65535.
        /// </summary>
        public UInt16 portWeb;
        public UInt16 portListen;
        public string macAddr = "";
        public string subMask = "";
        public string gateway = "";
        public string multiAddr = "";
        public UInt16 multiPort;
        public int channelNum;
        public int findCount;
        public int deviceID;
        public string dnsAddr = "";
        public string vendorsType = "";
    }
    /// <summary>
    /// 软件发的JSon数据类
    /// </summary>
    [Serializable]
    public class BaseSendJSon
    {
        /// <summary>
        /// ver, key, funcId, ret and msgId also appear in BaseReceiveJSon; channelId appears only
        /// in this sending envelope.
        /// </summary>
        public string ver = "";
        public string key = "";
        public string funcId = "";
        public string ret = "";
        public string msgId = "";
        public string channelId = "";
        
        /// <summary>
        /// Untyped body, null until set; nothing in this class constrains what it holds.
        /// </summary>
        public Object data = null;
    }

    /// <summary>
    /// 平台发的JSon数据类
    /// </summary>
    [Serializable]
    public class BaseReceiveJSon
    {
        public string ver = "";
        public string key = "";
        public string funcId = "";
        public string ret = "";
        public string msgId = "";
        /// <summary>
        /// Like BaseSendJSon.data, untyped and null by default, so a reader must know the expected
        /// class before casting or converting it.
        /// </summary>
        public Object data = null;
    }

    /// <summary>
    /// 挡车器进场照片上传
    /// </summary>
    [Serializable]
    public  class CarInOutPartInfoJSon
    {
        public string channelId = "";
        public string deviceIp = "";
        /// <summary>
        /// handle is an int here, while DeviceStateInfoJSon.handle is a string.
        /// </summary>
        public int handle = 0;
        public string carNumber = "";
        public string picBase64 = "照片数据";
        public int channelStatus = 0;
        public bool isManual = false;
        /// <summary>
        /// manualId has no initializer, so it is null rather than empty until assigned.
        /// </summary>
        public string manualId;
    }
    /// <summary>
    /// 挡车器进场确认
    /// </summary>
    [Serializable]
    public  class CarInOutPartSureInfoJSon
    {
        public string channelId = "";
        public string deviceIp = "";
        public int handle = 0;
        public string carNumber = "";
        /// <summary>
        /// Same fields as CarInOutPartInfoJSon except that photoPath takes the place of picBase64.
        /// </summary>
        public string photoPath = "照片路径";
        public int channelStatus = 0;
        public bool isManual = false;
        /// <summary>
        /// Also null by default, unlike the other string fields of this class.
        /// </summary>
        public string manualId;
    }

    /// <summary>
    /// 挡车器出场确认
    /// </summary>
    [Serializable]
    public class CarOutPartSureInfoJSon
    {
        public string carNumber = "";
        public string carTypeId = "";
        public long checkinTime = 0;
        public long checkoutTime = 0;
        public string parkingMeterId = "";
        public long lastCheckinTime = 0;
        public double receivableAmount = 0;
        /// <summary>
        /// discountAmount and amountDiscount are two distinct fields, both starting at 0.
        /// </summary>
        public double discountAmount = 0;
        public double amountDiscount = 0;
        public double receiveAmount = 0;
        public bool isDiscount = false;
        public double haveFees = 0;
        public string devIp = "";
        public string channelId = "";
        /// <summary>
        /// Stays null unless a TicketRecordJSon is attached, so readers must check before using its
        /// fields.
        /// </summary>
        public TicketRecordJSon ticketRecord = null;
    }

    /// <summary>
    /// 模拟确认开灯
    /// </summary>
    [Serializable]
    public class TicketRecordJSon
    {
        public string shopId = "";
        public string ticketNumber = "";
        public string discountStrategyId = "";
    }
    /// <summary>
    /// 通知车辆取消出场
    /// </summary>
    [Serializable]
    public  class PartOutCannelJSon
    {
        public string parkingMeterId = "";
    }

    /// <summary>
    /// 更改车辆类型
    /// </summary>
    [Serializable]
    public  class ChangeCarTypeJSon
    {
        public string carNumber = "";
        public string devIp = "";
        public string photoPath = "";
        public string parkingMeterId = "";
        public string manualId = "";
        public bool isManual = false;
        public string carTypeId = "";
        public string channelId = "";
    }

    /// <summary>
    /// Unlike ChangeCarTypeJSon, this class has no [Serializable] attribute, which matters only to
    /// serializers that check for it.
    /// </summary>
    public  class ChangeCarTypeReturnJSon
    {
        public string parkingMeterId = "";
        public string pavilioIp = "";
        public string carNumber = "";
        public string checkinId = "";
        public string carTypeId = "";
        public string carTypeName = "";
        public long checkinTime = 0;
        public long checkoutTime = 0;
        /// <summary>
        /// The leading underscore is needed because event is a C# keyword.
        /// </summary>
        public string _event = "";
        public double amountDiscount = 0;
        /// <summary>
        /// amountReceiveble and amountReceivable are separate fields; assigning one leaves the
        /// other at 0.
        /// </summary>
        public double amountReceiveble = 0;
        public double amountReceivable = 0;
        public string status = "";
        public long lastTime = 0;
        /// <summary>
        /// haveFees is a string here, while FreeTimeReturnJSon, TempCarChargeJSon and
        /// CarOutPartSureInfoJSon declare haveFees as double.
        /// </summary>
        public string haveFees = "";
        public string devIp = "";
    }


    /// <summary>
    /// Holds every field of ChangeCarTypeJSon plus freeTime, checkinTime and checkoutTime, declared
    /// separately rather than inherited.
    /// </summary>
    [Serializable]
    public class FreeTimeJSon
    {
        public string carNumber = "";
        public string photoPath = "";//图片路径
        public string devIp = "";
        public string parkingMeterId = "";//计费器ID
        public int freeTime = 0;//免费时间
        public string carTypeId = "";//车辆类型ID
        public bool isManual = false;
        public string manualId = "";
        public long checkinTime = 0;
        public long checkoutTime = 0;
        public string channelId = "";
    }

    /// <summary>
    /// Uses license, recordinTime, recordoutTime, state and ipAddress where ChangeCarTypeReturnJSon
    /// uses carNumber, checkinTime, checkoutTime, status and devIp; Int64 here is the same type as
    /// long there.
    /// </summary>
    [Serializable]
    public  class FreeTimeReturnJSon
    {
        public string parkingMeterId = "";
        public string pavilioIp = "";
        public string license = "";
        public string carTypeId = "";
        public string carTypeName = "";
        public Int64 recordinTime = 0;
        public Int64 recordoutTime = 0;
        public double amountDiscount = 0;
        public double amountReceiveble = 0;
        public double amountReceivable = 0;
        public string state = "";
        public long lastTime = 0;
        public double haveFees = 0;
        public string ipAddress = "";
    }


    /// <summary>
    /// Its three fields appear with the same names and types in FreeTimeReturnJSon; there is no
    /// amountReceivable field here.
    /// </summary>
    public class GetViewInfoJSon
    {
        public string license = "";
        public string ipAddress = "";
        public double amountReceiveble = 0;
    }

    [Serializable]
    public class CheckouFreeJSon
    {
        public string parkingMeterId = "";
        public string carNumber = "";//车牌
        public string carTypeId = "";
        public string photoPath = "";
        public string devIp = "";//设备IP
    }
    /// <summary>
    /// 车型JSon
    /// </summary>
    [Serializable]
    public class CarTypeJSon
    {
        public string carTypeName = "";
        public string carTypeId = "";
        public Int32 carType = 0;
        public Int32 flag = 0;
    }

    /// <summary>
    /// 月租车车型修改
    /// </summary>
    [Serializable]
    public  class CarTypeManageJSon
    {
        /// <summary>
        /// CarTypeJSon's four fields plus opType, declared separately rather than inherited.
        /// </summary>
        public string opType = "";
        public string carTypeName = "";
        public string carTypeId = "";
        public Int32 carType = 0;
        public Int32 flag = 0;
    }


    /// <summary>
    /// 获取设备服状态信息
    /// </summary>
    [Serializable]
    public  class DeviceStateInfoJSon
    {  
        /// <summary>
        /// 设备IP
        /// </summary>
        public string deviceIp = "";
        /// <summary>
        /// 挡车器句柄
        /// </summary>
        public string handle ="";
        public string eNotify = "";
        /// <summary>
        /// 挡车器事件信息： 未知:0，DEVICE_STATUS_UNKNOW=1，DEVICE_STATUS_TRIGGER=2，DEVICE_STATUS_CAR_UNKNOW=3，DEVICE_STATUS_LEFT=4， DEVICE_STATUS_LOOP=5，DEVICE_STATUS_PRE_OPEN=6， DEVICE_STATUS_OPEN=7，DEVICE_STATUS_OPEN_TIME_OUT=8， DEVICE_STATUS_CLOSE=9，DEVICE_STATUS_CLZ_TIME_OUT=10，DEVICE_STATUS_STOP=11
        /// </summary>
        public string detail = "";

        /// <summary>
        /// Every status field in this class is a string, including detail, whose documented values
        /// are numbers, so comparisons against them are textual.
        /// </summary>
        public string gateSwitchStatus = "";
        public string gateRunStatus = "";
        public string feelStatus = "";
    }

    /// <summary>
    /// 设备功能授权   功能参数
    /// </summary>
    public class DeviceFun
    {
        /// <summary>
        /// fun is a single string; the documented function numbers are neither parsed nor checked
        /// here.
        /// </summary>
        public string deviceIp = "";
        /// <summary>
        /// 功能参数  E_ParkingFunType 1.地感功能支持    2.LED显示屏功能支持   3.计费器功能支持  4.进出场放行功能支持  5.LED亮度配置功能支持 
        /// </summary>
        public string fun = "功能参数";
    }

    /// <summary>
    /// 优惠信息
    /// </summary>
    [Serializable]
    public class DiscountInfoJSon
    {
        /// <summary>
        /// Starts as an empty list, whereas DiscountInfoManageJSon.discount starts null.
        /// </summary>
        public List<DiscountMessageJSon> discount = new List<DiscountMessageJSon>();
        public string shopName = "";//小票名称
        public string shopId = "";
    }

    /// <summary>
    /// 下载优惠信息(修改优惠信息)
    /// </summary>
    [Serializable]
    public class DiscountInfoManageJSon
    {
        /// <summary>
        /// No initializer, so null until assigned; check for null before enumerating.
        /// </summary>
        public List<DiscountMessageJSon> discount;
        public string opType = "";//操作类型
        public string shopName = "";//小票名称
        public string shopId = "";
    }


    /// <summary>
    /// 优惠信息
    /// </summary>
    [Serializable]
    public class DiscountMessageJSon
    {

        public string discountName = "";
        /// <summary>
        /// 1.优惠卡型，2.优惠时间，3.优惠金额 11钞票优惠 12代金卡优惠 13终身卡优惠
        /// </summary>
        public E_DiscountType discountType = E_DiscountType.E_Defualt;
        public string discountId = "";
        /// <summary>
        /// content is free text; nothing here interprets it according to discountType.
        /// </summary>
        public string content = "";
    }




    /// <summary>
    /// 获取设备配置信息
    /// </summary>
    [Serializable]
    public class DownloadSettingInfoJSon
    {
        /// <summary>
        /// Most settings are strings, including switches and counts such as pringReceipts; only
        /// oneChanWaitTime, normalModelWaitTime, serverTime and the two line colors are typed.
        /// </summary>
        public string consDiscount = "";//折扣控制
        public string pringReceipts = "";//优惠小票数量
        public string shift = "";//交接班
        public string pass = "";//通行控制
        public string manualProcess = "";//车队车辆手动抬杆要走流程
        public string chargeOpen = "";//计费器控制
        public string showParkingLot = "";//剩余车位显示
        public string ledTimeInterval = "";//广告时间间隔
        /// <summary>
        /// 省份
        /// </summary>
        public string[] lstProvince
        {
            // Parses province as a bracketed, comma-separated list on every read: "[x, y ]"
            // becomes {"x", "y"}. An empty province gives null, and a null province throws
            // NullReferenceException at Equals.
            get
            {
                if (province.Equals(""))
                {
                    return null;
                }
                // Brackets are removed wherever they appear; "[]" becomes "" and splits into one
                // empty entry, so only a truly empty province returns null.
                string[] vName = province.Replace("[", "").Replace("]", "").Split(',');
                for (int i = 0; i < vName.Length; i++)
                    vName[i] = vName[i].Trim();
                return vName;
            }
        }


        public string province = "";
        public string defaultPlate = "";
        public string customCurrency = "";//自定义币种
        public string countryCode = "";//国家代码
        public string displayContentIn = "";//是否显示入场剩余车位
        public string displayContentOut = "";//是否显示出场车辆停车时间

        /// <summary>
        /// 第一行显示内容 计费器控制的9为结果
        /// {"Dsp_Market",//通道名称已含账单名称
        /// "Dsp_FeeUnit",//计费单位已含币种和计费单位
        /// "Dsp_CurrencyUnit",//币种
        /// "Dsp_Time",//时间
        /// "Dsp_Fee",//费用
        /// "Dsp_Balance",//余额
        /// "Dsp_Welcome",//欢迎语
        /// "Dsp_Thanks",//谢语
        /// "Dsp_DspFirst",//优先显示
        /// "Dsp_Spaces",//车位数
        /// "Dsp_Custom",//自定义内容
        /// "Dsp_InHour",//入场小时
        /// "Dsp_InMin",//入场分钟
        /// "Dsp_InSec",//入场秒
        /// "Dsp_InDate",//入场日期的年月日
        /// "Dsp_CompayInfo"//计费公司信息
        /// };
        /// 第二行显示内容的9位结果
        /// {"Dsp_Market",//通道名称已含账单名称
        /// "Dsp_FeeUnit",//计费单位已含币种和计费单位
        /// "Dsp_CurrencyUnit",//币种
        /// "Dsp_Time",//时间
        /// "Dsp_Fee",//费用
        /// "Dsp_Balance",//余额
        /// "Dsp_Welcome",//欢迎语
        /// "Dsp_Thanks",//谢语
        /// "Dsp_DspFirst",//优先显示
        /// "Dsp_Spaces",//车位数
        /// "Dsp_Custom",//自定义内容
        /// "Dsp_InHour",//入场小时
        /// "Dsp_InMin",//入场分钟
        /// "Dsp_InSec",//入场秒
        /// "Dsp_InDate",//入场日期的年月日
        /// "Dsp_CompayInfo"//计费公司信息
        /// };
        /// </summary>
        public E_ViewColor firstLineColor = E_ViewColor.ViewColorGreen;
        public E_ViewColor secondLineColor = E_ViewColor.ViewColorGreen;

        /// <summary>
        /// 声音包
        /// </summary>
        public string vioceProvince = "";//语音播报省份
        public string vioceCarNumber = "";//语音播报车牌
        public string weChatPay = "";//是否开启微信二维码支付
        public string language = "";//语言
        /// <summary>
        /// These waits are ints here, whereas POfflineParamInfoJSon holds OneChannelWaitTime and
        /// NormalModeWaitTime as UInt32.
        /// </summary>
        public int  oneChanWaitTime = 0;//匹配时间等待
        public int normalModelWaitTime = 0;//正常模式等待
        public long serverTime = 0;
    }

    /// <summary>
    /// 验证接受设备通过坚挺发出的指令
    /// </summary>
    [Serializable]
    public class LocalMessageJSon
    {
        /// <summary>
        /// WatchhouseUploadJSon inherits code and mac from this class, while
        /// WatchhouseLoginInfoJSon repeats them beside its credentials without inheriting.
        /// </summary>
        public string code = "";
        public string mac = "";
    }

    /// <summary>
    /// Carries both recordinTime and recordoutTime as long; eventType is the enum and _event is a
    /// separate string, its underscore needed because event is a C# keyword.
    /// </summary>
    [Serializable]
    public  class CarInfoJSon
    {
        public long recordinTime = 0;
        public long recordoutTime = 0;
        public string msgType = "";
        public string pavilioIP = "";
        public string msgInfo = "";
        public string license = "";
        public E_EventType eventType = E_EventType.e_GeneralNote;
        public string carUser = "";
        public string carTypeId = "";
        public string carTypeName = "";
        public string pavilioName = "";
        public string areaName = "";
        public string _event = "";
        public string state = "";

    }

    /// <summary>
    /// 报警数据
    /// </summary>
    [Serializable]
    public class WarningJSon
    {
        /// <summary>
        /// Has the fields of CarInfoJSon minus recordoutTime and _event, plus ipAddress.
        /// </summary>
        public long recordinTime = 0;
        public string msgType = "";
        /// <summary>
        /// pavilioIP and ipAddress are separate fields; neither is filled from the other.
        /// </summary>
        public string pavilioIP = "";
        public string msgInfo = "";
        public string license = "";
        public E_EventType eventType = E_EventType.e_GeneralNote;
        public string carUser = "";
        public string carTypeId = "";
        public string carTypeName = "";
        public string pavilioName = "";
        public string areaName = "";
        public string state = "";
        public string ipAddress = "";
    }

    /// <summary>
    /// 道闸直通
    /// </summary>
    [Serializable]
    public class DirectJSon
    {
        /// <summary>
        /// Has no times or amounts; photoPath and recordinId are its only fields that WarningJSon
        /// lacks.
        /// </summary>
        public string carTypeId = "";
        public string carTypeName = "";
        public string msgType = "";
        public string pavilioIP = "";
        public string license = "";
        public string ipAddress = "";
        public string photoPath = "";
        public string pavilioName = "";
        public string areaName = "";
        public string recordinId = "";
    }

    /// <summary>
    /// 包月
    /// </summary>
    [Serializable]
    public class FixCarChargeJSon
    {
        public Int64 recordinTime = 0;
        public Int64 recordoutTime = 0;
        public string msgType = "";
        public string pavilioIP = "";
        public string license = "";
        public double amountReceivable = 0;
        public string authorizeId = "";
        public string carTypeId = "";
        public string carTypeName = "";
        public string state = "";
        public string parkingMeterId = "";
        public string formId = "";
        public string parkChannelId = "";
        /// <summary>
        /// payMethod, isFree and isReplacement are Int16 values, not bool, while isDiscount,
        /// isManual and isDialog are bool.
        /// </summary>
        public Int16 payMethod = 0;
        public Int16 isFree = 0;
        public Int16 isReplacement = 0;
        public string releaseReasonId = "";
        public string photoPath = "";
        public string ipAddress = "";
        public string pavilioName = "";
        public string areaName = "";
        /// <summary>
        /// The underscore is needed because operator is a C# keyword.
        /// </summary>
        public string _operator = "";
        public bool isDiscount = false;
        public string parkingTime = "";
        public bool isManual = false;
        public bool isDialog = false;
    }

    /// <summary>
    /// 临时车
    /// </summary>
    [Serializable]
    public class TempCarChargeJSon
    {
        /// <summary>
        /// Shares most fields with FixCarChargeJSon, adds amountDiscount, amountReceiveble,
        /// lastTime, haveFees and _event, and lacks formId. OverTimeChargeJSon derives from this
        /// class without adding fields, so any change here changes that message too.
        /// </summary>
        public Int64 recordinTime = 0;
        public Int64 recordoutTime = 0;
        public double amountDiscount = 0;
        public double amountReceiveble = 0;
        public double amountReceivable = 0;
        public Int64 lastTime = 0;
        public double haveFees = 0;
        public Int16 payMethod = 0;
        public Int16 isFree = 0;
        public Int16 isReplacement = 0;
        public string msgType = "";
        public string pavilioIP = "";
        public string license = "";
        public string carTypeId = "";
        public string carTypeName = "";
        public string authorizeId = "";
        public string _event = "";
        public string state = "";
        public string parkingMeterId = "";
        public string releaseReasonId = "";
        public string photoPath = "";
        public string ipAddress = "";
        public string pavilioName = "";
        public string areaName = "";
        public string _operator = "";
        public bool isDiscount = false;
        public bool isManual = false;
        public bool isDialog = false;
        public string parkingTime = "";
        public string parkChannelId = "";
    }

    /// <summary>
    /// 班次记录查询（整表）：当前班次，可带车牌、车型和时间范围
    /// </summary>
    [Serializable]
    public class DutyJSon
    {
        /// <summary>
        /// 班次ID
        /// </summary>
        public string dutyId = "";
        /// <summary>
        /// 工作记录编码
        /// </summary>
        public string workRecordId = "";
        /// <summary>
        /// 车牌号码，空为全部
        /// </summary>
        public string carNumber = "";
        /// <summary>
        /// 车辆类型ID，空为全部
        /// </summary>
        public string carTypeId = "";
        /// <summary>
        /// 开始时间，0 为不限
        /// </summary>
        public Int64 startTime = 0;
        /// <summary>
        /// 结束时间，0 为不限
        /// </summary>
        public Int64 endTime = 0;
    }

    /// <summary>
    /// 班次记录查询（平台分页）：DutyJSon 的条件加页码和每页条数，page 从0开始
    /// </summary>
    [Serializable]
    public class DutyPagingJSon : DutyJSon
    {
        /// <summary>
        /// 页码，从0开始
        /// </summary>
        public int page = 0;
        /// <summary>
        /// 每页条数
        /// </summary>
        public int size = 0;
    }

    /// <summary>
    /// 修改密码
    /// </summary>
    [Serializable]
    public class EditPasswordJSon
    {
        /// <summary>
        /// 班次ID
        /// </summary>
        public string dutyId = "";
        /// <summary>
        /// 新密码（字段名按平台接口拼写）
        /// </summary>
        public string passWrod = "";
    }

    /// <summary>
    /// 获取岗亭信息
    /// </summary>
    [Serializable]
    public class WatchhouseUploadJSon : LocalMessageJSon
    {
    }

    /// <summary>
    /// 岗亭登录、注销、换班验证
    /// </summary>
    [Serializable]
    public class WatchhouseLoginInfoJSon
    {
        /// <summary>
        /// Repeats the code and mac pair of LocalMessageJSon alongside the credentials and
        /// parkingAreaId, without deriving from it.
        /// </summary>
        public string userName = "";
        public string passWord = "";
        public string code = "";
        public string mac = "";
        public string parkingAreaId = "";
    }

    /// <summary>
    /// 岗亭登录返回：当前班次信息
    /// </summary>
    [Serializable]
    public class WatchhouseLoginReturnJSon
    {
        /// <summary>
        /// Created along with the object, so shiftsInfo is non-null and holds ChangeShiftJSon
        /// defaults until filled.
        /// </summary>
        public ChangeShiftJSon shiftsInfo = new ChangeShiftJSon();
    }

    /// <summary>
    /// 查询微信支付状态
    /// </summary>
    [Serializable]
    public class SendWeixinJSon
    {
        /// <summary>
        /// The four identifying fields are strings; only receiveAmount is numeric.
        /// </summary>
        public string parkingMeterId = "";
        public string carNumber = "";
        public string devIp = "";
        public string channelId = "";
        /// <summary>
        /// 应收金额
        /// </summary>
        public double receiveAmount = 0;
    }

    /// <summary>
    /// 设置设备时间
    /// </summary>
    [Serializable]
    public class SynchronizationTimeJSon
    {
        /// <summary>
        /// 设备IP地址 内网IP或者外网IP
        /// </summary>
        public string deviceIp = "";
    }

    /// <summary>
    /// 平台下发的岗亭设置（synchPavilioInfo）。opType："" 设置，"edit" 修改，"del" 删除（opMsg 为提示内容）
    /// </summary>
    [Serializable]
    public class ReceiveSettingMessageJSon : ReceiveSettingManageJSon
    {
        public string opMsg = "";
        /// <summary>
        /// 区域总车位数
        /// </summary>
        public int parkingAreaLot = 0;
        /// <summary>
        /// 出入口通道及其设备，可为 null
        /// </summary>
        public List<ResultDeviceJSon> parkingChannel = null;
        /// <summary>
        /// 开闸原因，可为 null
        /// </summary>
        public List<ReleaseReasonJSon> releaseReason = null;
    }

    /// <summary>
    /// 平台下发的岗亭修改（pavilioInfo）
    /// </summary>
    [Serializable]
    public class ReceiveSettingManageJSon
    {
        /// <summary>
        /// ReceiveSettingMessageJSon derives from this class, so every field declared here is part
        /// of both messages.
        /// </summary>
        public string opType = "";
        public string pavilioId = "";
        public string pavilioName = "";
        /// <summary>
        /// 以下三项为数字文本
        /// </summary>
        public string tempCarFree = "0";
        /// <summary>
        /// replacement and manualRelease, like tempCarFree, default to the text "0" rather than an
        /// empty string, so they parse as zero when never set.
        /// </summary>
        public string replacement = "0";
        public string manualRelease = "0";
        public string parkingAreaId = "";
        public string parkingAreaName = "";
    }

    /// <summary>
    /// 通道：status 1、3 入口，2、4 出口
    /// </summary>
    [Serializable]
    public class ResultDeviceJSon
    {
        public string channelId = "";
        public string channelName = "";
        public int status = 0;
        /// <summary>
        /// 限制入场模式，0 不限制
        /// </summary>
        public int limitInMode = 0;
        /// <summary>
        /// devices starts empty, not null, while the parkingChannel list that holds these channels
        /// starts null in ReceiveSettingMessageJSon.
        /// </summary>
        public List<DeviceJSon> devices = new List<DeviceJSon>();
    }

    /// <summary>
    /// 通道下的设备：lprDeviceType 3 为 VzClientSDK 设备，其它为 AlprSDK 设备
    /// </summary>
    [Serializable]
    public class DeviceJSon
    {
        public string deviceId = "";
        public string deviceIp = "";
        public int port = 0;
        public string userName = "";
        public string passWord = "";
        public int lprDeviceType = 0;
        public string DevUid = "";
        /// <summary>
        /// UseP2PConn is an int, declared the same way in DeviceEditJSon.
        /// </summary>
        public int UseP2PConn = 0;
    }

    /// <summary>
    /// 开闸原因
    /// </summary>
    [Serializable]
    public class ReleaseReasonJSon
    {
        /// <summary>
        /// ReleaseReasonManageJSon repeats id and value and adds opType, without inheriting from
        /// this class.
        /// </summary>
        public string id = "";
        public string value = "";
    }

    /// <summary>
    /// 开闸原因修改（releaseInfo）：opType add、del、edit
    /// </summary>
    [Serializable]
    public class ReleaseReasonManageJSon
    {
        public string opType = "";
        public string id = "";
        public string value = "";
    }

    /// <summary>
    /// 一体机屏显、语音命令（voiceDisplay）：content 为 Base64 数据
    /// </summary>
    [Serializable]
    public class DownLoadInSoundViewInfoJSon
    {
        public string devIP = "";
        /// <summary>
        /// No initializer, so opType holds the enum's zero value until assigned.
        /// </summary>
        public E_ScreenCommand opType;
        /// <summary>
        /// Declared object but initialized to an empty string, so a reader needs a type check
        /// before treating it as a string or anything else.
        /// </summary>
        public Object content = "";
    }

    /// <summary>
    /// 平台推送的车辆进出信息（CSInfo）：msgContent 按 msgType 再解析
    /// </summary>
    [Serializable]
    public class DownLoadInPartInfoJSon
    {
        public string msgType = "";
        /// <summary>
        /// Same pattern as DownLoadInSoundViewInfoJSon.content: an object-typed field starting as
        /// an empty string.
        /// </summary>
        public Object msgContent = "";
    }

    /// <summary>
    /// 远程开闸（openChannelGate）
    /// </summary>
    [Serializable]
    public class DownLoadInOpenDoorInfoJSon
    {
        public string devIP = "";
    }

    /// <summary>
    /// 设备修改（deviceEdit）
    /// </summary>
    [Serializable]
    public class DeviceEditJSon
    {
        public string id = "";
        public string ip = "";
        public string deviceName = "";
        public string userName = "";
        public string passWord = "";
        public int displayType = 0;
        public int port = 0;
        /// <summary>
        /// lprDeviceType has the same name and int type as DeviceJSon.lprDeviceType.
        /// </summary>
        public int lprDeviceType = 0;
        /// <summary>
        /// 设备UID（字段名按平台接口拼写）
        /// </summary>
        public string DevUd = "";
        public int UseP2PConn = 0;
    }

    /// <summary>
    /// 平台返回的图片（photoData）
    /// </summary>
    [Serializable]
    public class ImageInfoJSon
    {
        public string photoData = "";
        public string photoDataMsg = "";
    }

    /// <summary>
    /// 交给界面的图片：请求的 msgId、图片 Base64、图片信息
    /// </summary>
    public class GetImageInfoJSon
    {
        /// <summary>
        /// Carries the photoData and photoDataMsg pair of ImageInfoJSon as imageBase64 and msg,
        /// together with the msgId of the request.
        /// </summary>
        public string msgId = "";
        public string imageBase64 = "";
        public string msg = "";
    }

    /// <summary>
    /// 车辆已在场，需人工核对（CSInfo check）
    /// </summary>
    [Serializable]
    public class CheckJSon
    {
        /// <summary>
        /// Has every field of DirectJSon plus msgInfo and recordinTime.
        /// </summary>
        public long recordinTime = 0;
        public string msgType = "";
        public string msgInfo = "";
        public string pavilioIP = "";
        public string license = "";
        public string carTypeId = "";
        public string carTypeName = "";
        public string ipAddress = "";
        public string photoPath = "";
        public string pavilioName = "";
        public string areaName = "";
        public string recordinId = "";
    }

    /// <summary>
    /// 超时收费（CSInfo overTimeCharge），字段同临时车收费
    /// </summary>
    [Serializable]
    public class OverTimeChargeJSon : TempCarChargeJSon
    {
    }

    /// <summary>
    /// 免费时间结果（CSInfo freeMinutes）
    /// </summary>
    [Serializable]
    public class FreeMinutesJSon
    {
        /// <summary>
        /// freeMinutes is an int; _event and _operator use leading underscores because event and
        /// operator are C# keywords.
        /// </summary>
        public Int64 recordinTime = 0;
        public Int64 recordoutTime = 0;
        public string msgType = "";
        public string pavilioIP = "";
        public string license = "";
        public string carTypeId = "";
        public string carTypeName = "";
        public string parkingMeterId = "";
        public int freeMinutes = 0;
        public double amountReceivable = 0;
        public string _event = "";
        public string _operator = "";
        public string state = "";
        public string ipAddress = "";
    }

    /// <summary>
    /// 区域剩余车位（CSInfo parkingLot）：parkLot 为数字文本
    /// </summary>
    [Serializable]
    public class ParkingLotJSon
    {
        public string areaId = "";
        /// <summary>
        /// parkLot is a string, while ParkingLotAreaJSon holds its space counts as int.
        /// </summary>
        public string parkLot = "";
    }

    /// <summary>
    /// 区域车位（parkingLot）：剩余车位数和总车位数
    /// </summary>
    [Serializable]
    public class ParkingLotAreaJSon
    {
        public string parkingAreaId = "";
        /// <summary>
        /// count and parkingLot are both ints starting at 0 and are not checked against each other.
        /// </summary>
        public int count = 0;
        public int parkingLot = 0;
    }
}

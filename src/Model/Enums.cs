namespace Model
{
    /// <summary>
    /// 显示语言。数值按 LanguageSetting 保存（Convert.ToInt32），
    /// 前五个与登录界面语言下拉框的序号一致：0 中文，1 English，2 Türkçe，3 ภาษาไทย，4 México
    /// </summary>
    public enum E_Nation
    {
        /// <summary>简体中文 (Resource_CN, zh_CN)</summary>
        en_Chinese = 0,
        /// <summary>英语 (Resource_EN, en_US)</summary>
        en_English = 1,
        /// <summary>土耳其语 (Resource_TR)</summary>
        en_Turkish = 2,
        /// <summary>泰语 (Resource_TH, th)</summary>
        en_Thai = 3,
        /// <summary>墨西哥西班牙语 (Resource_MX)</summary>
        en_Mexican = 4,
        /// <summary>西班牙语 (Resource_ES, es)</summary>
        en_Spanish = 5,
        /// <summary>印尼语 (Resource_ID, in_ID)</summary>
        en_Indonesian = 6,
        /// <summary>越南语 (Resource_VI, vi)</summary>
        en_Vietnamese = 7,
        /// <summary>繁体中文 (Resource_TW, zh_TW)</summary>
        en_TraditionalChinese = 8
    }

    /// <summary>
    /// 进出场方向（All 只用于记录查询，表示不区分进出）
    /// </summary>
    public enum E_InOrOut
    {
        /// <summary>全部</summary>
        All = 0,
        /// <summary>入口</summary>
        进场 = 1,
        /// <summary>出口</summary>
        出场 = 2
    }

    /// <summary>
    /// 主界面之上打开的子窗口类型
    /// </summary>
    public enum E_WinType
    {
        /// <summary>没有打开的子窗口</summary>
        e_None = 0,
        /// <summary>消息提示</summary>
        e_Message,
        /// <summary>视频放大</summary>
        e_Max,
        /// <summary>退出/注销</summary>
        e_Close,
        /// <summary>修改车牌</summary>
        e_EditCarNum,
        /// <summary>修改密码</summary>
        e_EditPassword,
        /// <summary>限制入场模式</summary>
        e_TrafficRestrictionMode
    }

    /// <summary>
    /// 车辆事件类型（平台下发的数值）
    /// </summary>
    public enum E_EventType
    {
        /// <summary>普通记录</summary>
        e_GeneralNote = 0,
        /// <summary>月租车转临时车</summary>
        e_MonthToTemp,
        /// <summary>丢卡</summary>
        e_LoseCard,
        /// <summary>超时消费</summary>
        e_OvertimeConsume,
        /// <summary>人工开闸</summary>
        e_PersonOpen,
        /// <summary>取消开闸</summary>
        e_CannelOpen,
        /// <summary>月租车消费</summary>
        e_MonthConsume,
        /// <summary>访客</summary>
        e_Visitant,
        /// <summary>纠正记录</summary>
        e_Correction
    }

    /// <summary>
    /// 抓拍图片格式
    /// </summary>
    public enum E_PIC_TYPE
    {
        /// <summary>JPG</summary>
        PIC_TYPE_JPG = 0
    }

    /// <summary>
    /// 显示屏行位置
    /// </summary>
    public enum E_UpOrDown
    {
        /// <summary>上行（第一行）</summary>
        e_up = 0,
        /// <summary>下行（第二行）</summary>
        e_down = 1
    }

    /// <summary>
    /// 显示屏文字颜色
    /// </summary>
    public enum E_ViewColor
    {
        /// <summary>红色</summary>
        ViewColorRed = 0,
        /// <summary>绿色</summary>
        ViewColorGreen = 1,
        /// <summary>黄色</summary>
        ViewColorYellow = 2
    }

    /// <summary>
    /// 车牌名单类型：1 月租车 2 黑名单（白名单为0）
    /// </summary>
    public enum E_PlateType
    {
        /// <summary>白名单</summary>
        WHITE = 0,
        /// <summary>月租车</summary>
        MONTH = 1,
        /// <summary>黑名单</summary>
        BLACK = 2
    }

    /// <summary>
    /// 平台下发的一体机屏显/语音命令（voiceDisplay 的 opType）
    /// </summary>
    public enum E_ScreenCommand
    {
        /// <summary>一体机三行抬头</summary>
        OSDTitle = 1,
        /// <summary>显示延时</summary>
        DisplayDelay,
        /// <summary>屏幕显示内容</summary>
        ScreenDisplayContent,
        /// <summary>数据清除延时</summary>
        DataClearDelay,
        /// <summary>开闸模式</summary>
        OpenChannelMode,
        /// <summary>返回参数</summary>
        ReturnParam,
        /// <summary>设置一体机默认第三行语音</summary>
        DefautlVoice,
        /// <summary>设置一体机抬头</summary>
        DefaultViewHeadMessage,
        /// <summary>推送语音、屏显信息</summary>
        SoundMessage,
        /// <summary>播报欢迎语音</summary>
        WelcomeSound,
        /// <summary>屏幕显示欢迎内容</summary>
        WelcomeDisplay,
        /// <summary>发送收费信息到屏幕</summary>
        SendChargeToScreen,
        /// <summary>语音类型</summary>
        SoundType,
        /// <summary>地感参数</summary>
        SetSenseData,
        /// <summary>屏幕显示车牌</summary>
        ScreenDisplayContentPlate,
        /// <summary>开闸</summary>
        OpenDoor,
        /// <summary>关闸</summary>
        CloseDoor,
        /// <summary>补发语音</summary>
        SendRepairSong,
        /// <summary>用户按键操作</summary>
        UserKeyOper
    }

    /// <summary>
    /// 支付方式
    /// </summary>
    public enum E_PaymentMethod
    {
        /// <summary>现金</summary>
        E_PAYMENT_CASH = 0
    }

    /// <summary>
    /// 离线设备复位类型（resetFactoryWithOffline 的 type）
    /// </summary>
    public enum E_ResetType
    {
        /// <summary>全部恢复出厂设置</summary>
        RESET_ALL = 0,
        /// <summary>恢复出厂设置，保留网络参数</summary>
        RESET_KEEP_NETWORK = 1
    }

    /// <summary>
    /// 优惠类型：1.优惠卡型，2.优惠时间，3.优惠金额 11钞票优惠 12代金卡优惠 13终身卡优惠
    /// </summary>
    public enum E_DiscountType
    {
        /// <summary>未设置</summary>
        E_Defualt = 0,
        /// <summary>优惠卡型</summary>
        E_DiscountCardType = 1,
        /// <summary>优惠时间</summary>
        E_DiscountTime = 2,
        /// <summary>优惠金额</summary>
        E_DiscountMoney = 3,
        /// <summary>钞票优惠</summary>
        E_DiscountBankNote = 11,
        /// <summary>代金卡优惠</summary>
        E_DiscountVoucher = 12,
        /// <summary>终身卡优惠</summary>
        E_DiscountLifetime = 13
    }
}

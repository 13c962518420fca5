using System;

namespace Model
{
    /// <summary>
    /// 值班员（收费员）
    /// </summary>
    public class ManagerVO
    {
        /// <summary>
        /// 班次ID（登录返回的 shiftsInfo.dutyId）
        /// </summary>
        public string m_ID = "";
        /// <summary>
        /// 账号名称
        /// </summary>
        public string m_Name = "";
        /// <summary>
        /// 登录密码
        /// </summary>
        public string m_Password = "";
        /// <summary>
        /// 登录记录文件中的节名（LoginUsersSetting 读出时填入）
        /// </summary>
        public string m_Session = "";
        /// <summary>
        /// 当前值班信息，构造时创建
        /// </summary>
        public WorkMessageVO m_WorkMessage;

        public ManagerVO()
        {
            m_WorkMessage = new WorkMessageVO();
        }
    }

    /// <summary>
    /// 值班信息
    /// </summary>
    public class WorkMessageVO
    {
        /// <summary>
        /// 登录时间
        /// </summary>
        public DateTime m_LoginTime = DateTime.MinValue;
        /// <summary>
        /// 工作记录编码（shiftsInfo.workRecordId）
        /// </summary>
        public string m_NoteNum = "";
        /// <summary>
        /// 上班时间
        /// </summary>
        public DateTime m_ClockInTime = DateTime.MinValue;
        /// <summary>
        /// 下班时间
        /// </summary>
        public DateTime m_ClockOutTime = DateTime.MinValue;
        /// <summary>
        /// 班次名称（shiftsInfo.shiftDefinitionName）
        /// </summary>
        public string m_CurWorkNum = "";
        /// <summary>
        /// 本班收费统计，构造时创建
        /// </summary>
        public FeeChargingManagerVO m_FeeChargingManager;

        public WorkMessageVO()
        {
            m_FeeChargingManager = new FeeChargingManagerVO();
        }
    }

    /// <summary>
    /// 本班收费统计
    /// </summary>
    public class FeeChargingManagerVO
    {
        /// <summary>
        /// 手动抬杆次数
        /// </summary>
        public int m_HandRun = 0;
        /// <summary>
        /// 免费放行次数
        /// </summary>
        public int m_FreeRun = 0;
        /// <summary>
        /// 优惠金额
        /// </summary>
        public double m_SaleMoney = 0;
        /// <summary>
        /// 营业额
        /// </summary>
        public double m_VirtualAllMoney = 0;
    }
}

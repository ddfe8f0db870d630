/*
 * Holds, as int constants, the sub block ids a response can carry, grouped by radio system and
 * test kind. Most groups climb in steps of two, so each group's requests fall on the odd or even
 * numbers between them. Many values also appear in the ushort-based enums of this namespace under
 * other names. Comparing one of these int constants with such an enum member needs a cast, since
 * C# does not compare enum and int implicitly.
 */
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// ISI sub block ids of the NTA2 RF test responses, as the phone sends them (the request's id + 1); the number in each name is the id.
    /// </summary>
    public static class CoreMessages
    {
        /// <summary>
        /// By the +1 rule, the RF init request carries 4097. The GSM (G), WCDMA (W) and TD (T) RX
        /// RSSI, wait and IQ responses and TX responses that follow each step by two.
        /// </summary>
        public const int C4098_RF_INIT_RESPONSE = 4098;
        public const int C4100_G_RX_RSSI_RESPONSE = 4100;
        public const int C4102_G_RX_WAIT_RESPONSE = 4102;
        public const int C4104_G_RX_IQ_RESPONSE = 4104;
        public const int C4106_G_TX_PCL_RESPONSE = 4106;
        public const int C4108_G_TX_DAC_RESPONSE = 4108;
        public const int C4110_W_RX_RSSI_RESPONSE = 4110;
        public const int C4112_W_RX_WAIT_RESPONSE = 4112;
        public const int C4114_W_RX_IQ_RESPONSE = 4114;
        public const int C4116_W_TX_DBM_RESPONSE = 4116;
        public const int C4118_W_TX_DAC_RESPONSE = 4118;
        public const int C4120_T_RX_RSSI_RESPONSE = 4120;
        public const int C4122_T_RX_WAIT_RESPONSE = 4122;
        public const int C4124_T_RX_IQ_RESPONSE = 4124;
        public const int C4126_T_TX_DBM_RESPONSE = 4126;
        public const int C4128_T_TX_DAC_RESPONSE = 4128;
        public const int C4130_RF_STOP_RESPONSE = 4130;
        public const int C4134_RF_CAL_LOAD_RESPONSE = 4134;
        public const int C4136_RF_CAL_STORE_RESPONSE = 4136;
        public const int C4138_RF_READ_RESPONSE = 4138;
        public const int C4140_RFIC_WRITE_RESPONSE = 4140;
        public const int C4142_RF_INFORM_RESPONSE = 4142;
        /// <summary>
        /// C4156 has the same value as MessageSubBlock_PS_LTEFDD_CAL_RESP.RX_ARB_TX_RESP.
        /// </summary>
        public const int C4152_L_TX_DBM_RESPONSE = 4152;
        public const int C4154_L_TX_DAC_RESPONSE = 4154;
        public const int C4156_ARB_TX_RESPONSE = 4156;
        /// <summary>
        /// The align responses come as RX/TX pairs, one pair per system, from 4158 to 4172.
        /// </summary>
        public const int C4158_G_RX_ALIGN_RESPONSE = 4158;
        public const int C4160_G_TX_ALIGN_RESPONSE = 4160;
        public const int C4162_W_RX_ALIGN_RESPONSE = 4162;
        public const int C4164_W_TX_ALIGN_RESPONSE = 4164;
        public const int C4166_T_RX_ALIGN_RESPONSE = 4166;
        public const int C4168_T_TX_ALIGN_RESPONSE = 4168;
        public const int C4170_L_RX_ALIGN_RESPONSE = 4170;
        public const int C4172_L_TX_ALIGN_RESPONSE = 4172;
        /// <summary>
        /// The C2K block runs from 4174 to 4186. C4180 to C4186 have the same values as the
        /// response members of NtaSubblockIds, for example C4182 and NTA_SB_ID_Cdma2kTXDacResp.
        /// </summary>
        public const int C4174_C2K_RX_RSSI_RESPONSE = 4174;
        public const int C4176_C2K_RX_WAIT_RESPONSE = 4176;
        public const int C4178_C2K_RX_IQ_RESPONSE = 4178;
        public const int C4180_C2K_TX_DBM_RESPONSE = 4180;
        public const int C4182_C2K_TX_DAC_RESPONSE = 4182;
        public const int C4184_C2K_RX_ALIGN_RESPONSE = 4184;
        public const int C4186_C2K_TX_ALIGN_RESPONSE = 4186;
        /// <summary>
        /// From here the ids are odd. C4195 has the same value as
        /// SubBlockId.RxWCDMA_Wait_V2_Response.
        /// </summary>
        public const int C4193_G_RX_WAIT_V2_RESPONSE = 4193;
        public const int C4195_W_RX_WAIT_V2_RESPONSE = 4195;
        public const int C4197_TDSCDMA_RX_WAIT_RESPONSE_V2 = 4197;
        public const int C4199_LTEMODEM_RX_WAIT_RESPONSE_V2 = 4199;
        public const int C4201_CDMA2K_RX_WAIT_RESP_V2 = 4201;
        public const int C4203_G_RX_BER_RESPONSE = 4203;
        /// <summary>
        /// C4205 has the same value as SubBlockId.RxWCDMA_Measure_Ber_Response.
        /// </summary>
        public const int C4205_W_RX_BER_RESPONSE = 4205;
        public const int C4207_T_RX_BER_RESPONSE = 4207;
        public const int C4209_LTEMODEM_RX_BLER_RESPONSE = 4209;
        public const int C4211_CDMA2K_RX_FER_RESP_V2 = 4211;
        public const int C4226_L_RX_RSSI_RESPONSE = 4226;
        /// <summary>
        /// C4227, C4229, C4231 and C4233 have the same values as the GsmSubBlockSpecificId RX sync,
        /// AFC, gain and frequency compensation responses.
        /// </summary>
        public const int C4227_G_RX_SYNC_RESPONSE = 4227;
        public const int C4228_L_RX_WAIT_RESPONSE = 4228;
        public const int C4229_G_RX_AFC_RESPONSE = 4229;
        public const int C4230_L_RX_IQ_RESPONSE = 4230;
        public const int C4231_G_RX_GAIN_RESPONSE = 4231;
        public const int C4233_G_RX_FREQ_COMP_RESPONSE = 4233;
        public const int C4243_G_RX_SNR_MEAS_RESPONSE = 4243;
        public const int C4245_T_RX_SYNC_RESPONSE = 4245;
        public const int C4247_T_RX_AFC_CALIB_RESPONSE = 4247;
        public const int C4249_T_RX_GAIN_CALIB_RESPONSE = 4249;
        public const int C4251_T_RX_FREQ_COMP_CAL_RESPONSE = 4251;
        public const int C4253_T_RX_SNR_MEAS_RESPONSE = 4253;
        public const int C4257_W_RX_SYNC_RESPONSE = 4257;
        public const int C4259_W_RX_AFC_RESPONSE = 4259;
        public const int C4261_W_RX_GAIN_CALIB_RESPONSE = 4261;
        public const int C4263_W_RX_FREQ_COMP_RESPONSE = 4263;
        public const int C4265_W_RX_SNR_RESPONSE = 4265;
        public const int C4273_L_RX_SYNC_RESPONSE = 4273;
        public const int C4275_L_RX_GAIN_CALIB_RESPONSE = 4275;
        public const int C4277_L_RX_SNR_MEAS_RESPONSE = 4277;
        public const int C4289_C2K_RX_SYNC_RESPONSE = 4289;
        public const int C4291_C2K_RX_GAIN_CALIB_RESPONSE = 4291;
        public const int C4293_C2K_RX_SNR_MEAS_RESPONSE = 4293;
        /// <summary>
        /// C4304, C4315 and C4317 match the TXS_ISI_Constants responses, and C4306 to C4312 match
        /// MessageSubBlock_PS_LTEFDD_CAL_RESP.
        /// </summary>
        public const int C4304_L_TDD_FDD_TX_DBM_RESPONSE = 4304;
        public const int C4306_L_TDD_FDD_RX_RSSI_RESPONSE = 4306;
        public const int C4308_L_TDD_FDD_RX_WAIT_RESPONSE = 4308;
        public const int C4310_L_TDD_FDD_RX_IQ_RESPONSE = 4310;
        public const int C4312_L_TDD_FDD_RX_ALIGN_RESPONSE = 4312;
        public const int C4315_L_TDD_FDD_TX_DAC_RESPONSE = 4315;
        public const int C4317_L_TDD_FDD_TX_ALIGN_RESPONSE = 4317;
        public const int C4337_L_TDD_TDD_RX_RSSI_RESPONSE = 4337;
        public const int C4339_L_TDD_TDD_RX_WAIT_RESPONSE = 4339;
        public const int C4341_L_TDD_TDD_RX_IQ_RESPONSE = 4341;
        /// <summary>
        /// C4343 has the same value as Lte_TDD_ISI_Constants.CMU200_TDDCH_RXALIGN_RESP, the
        /// response to the 4342 request.
        /// </summary>
        public const int C4343_L_TDD_TDD_RX_ALIGN_RESPONSE = 4343;
        public const int C4345_L_TDD_TDD_RX_BLER_RESPONSE = 4345;
        public const int C4347_L_TDD_TDD_TX_DBM_RESPONSE = 4347;
        public const int C4349_L_TDD_TDD_TX_DAC_RESPONSE = 4349;
        public const int C4351_L_TDD_TDD_TX_ALIGN_RESPONSE = 4351;
    }
}

// Stand-in for Nokia's R&D ISI message library (Nokia.RD.MessageAPI), which is not here: the message and sub-block ids
// and enums of the SOS test server and the PhoneInfo server's resource that the Chi product libraries use. Values
// the repo shows are kept (AV_CONNECTOR_TEST 0x71, TS_EM_CONTROL_READ_RESP 0x89); the others only need to agree with
// the phone that answers (the stand-in phone takes its replies from its caller).
namespace Nokia.RD.MessageAPI.SosTest
{
    /// <summary>
    /// Message and sub-block ids of the energy management (EM) tests.
    /// </summary>
    public static class SosTest
    {
        public const byte TEST_OK = 0x00;
        public const byte TS_EM_CONTROL_REQ = 0x86;
        public const byte TS_EM_CONTROL_READ_REQ = 0x88;
        public const byte TS_EM_CONTROL_READ_RESP = 0x89;
        public const byte TS_SB_EM_CONTROL = 0x01;
        public const byte TS_SB_EM_SLEEVE_DETECTION_START_REQ = 0x02;
        public const byte TS_SB_EM_BOOST_RESULT = 0x04;
        public const byte TS_SB_EM_READ_ADC = 0x05;
        public const byte TS_SB_EM_READ_ADC_RESULT = 0x06;
        public const byte TS_SB_EM_READ_ADC_TRIGGER = 0x07;
        public const byte TS_SB_EM_WIRELESS_CHARGING_TYPE = 0x08;
        public const byte TS_SB_EM_BACKUP_BATTERY = 0x09;
        public const byte TS_SB_EM_BACKUP_BATTERY_RESULT = 0x0A;
    }

    /// <summary>
    /// Lengths of the EM sub blocks.
    /// </summary>
    public static class SbLen
    {
        public const byte TS_SB_EM_CONTROL_INT32 = 0x08;
        public const byte TS_SB_EM_CONTROL_BATTERY_LEVEL = 0x0C;
    }

    /// <summary>
    /// AV connector test ids.
    /// </summary>
    public enum AvPlugIDEnum : byte
    {
        AV_CONNECTOR_TEST = 0x71
    }
}

namespace Nokia.RD.MessageAPI.SosTest.Tables
{
    /// <summary>
    /// The actions of the EM control sub block.
    /// </summary>
    public enum SbEm_Control_Action_E : byte
    {
        EM_CONTROL_CHARGING_MODE = 0x01,
        EM_CONTROL_CHARGING_VOLTAGE = 0x02,
        EM_CONTROL_INPUT_CURRENT = 0x03,
        EM_CONTROL_BATTERY_CURRENT = 0x04
    }

    /// <summary>
    /// Status of the WLC sleeve detection.
    /// </summary>
    public enum EmSleeveDetectionStatus : byte
    {
        Ok = 0x00
    }

    /// <summary>
    /// Status of the boost test.
    /// </summary>
    public enum EmBoostStatus_E : byte
    {
        EM_BOOST_STATUS_OK = 0x00,
        EM_BOOST_STATUS_UNDEFINED = 0xFF
    }

    /// <summary>
    /// Status of an ADC read.
    /// </summary>
    public enum EmAdcReadStatus : byte
    {
        Ok = 0x00
    }

    /// <summary>
    /// Logical ADC channels.
    /// </summary>
    public enum EmControlAdcLogicalChannel : short
    {
        BatteryVoltage = 0x00,
        BatteryTemperature = 0x01,
        ChargerVoltage = 0x02,
        BatteryId = 0x03
    }

    /// <summary>
    /// Compare operations of a triggered ADC read.
    /// </summary>
    public enum EmControlCompareOperation : byte
    {
        Equal = 0x00,
        Less = 0x01,
        Greater = 0x02,
        Between = 0x03
    }

    /// <summary>
    /// Wireless charger types.
    /// </summary>
    public enum EmControlWlcType : byte
    {
        None = 0x00,
        Qi = 0x01,
        Pma = 0x02
    }

    /// <summary>
    /// Message ids of the Chi SoS test mailbox (camera).
    /// </summary>
    public enum ChiSosTestMailboxMessageIds : byte
    {
        ChiMsgIdSosTestRequest = 0x30,
        ChiSosTestReqIdPictureShot = 0x01,
        ChiSosTestReqIdPictureFetch = 0x02,
        ChiSosTestReqIdCameraRun = 0x03,
        ChiSosTestReqIdCameraGetResult = 0x04,
        ChiSosTestReqIdFlashlightFlash = 0x05,
        ChiSosTestReqIdCameraShutdown = 0x06
    }

    /// <summary>
    /// Sub-block ids of the camera tests.
    /// </summary>
    public enum SubblockIds : byte
    {
        TS_SB_CAMERA = 0x01,
        TS_SB_CAMERAFLASH = 0x02,
        TS_SB_CAMERA_TEST_CONFIG = 0x03,
        TS_SB_CAMERA_TEST_RESULT = 0x04,
        TS_SB_CAMERA_TEST_PICTURE_FRAMES = 0x05,
        TS_SB_CAMERA_TEST_PICTURE_FORMAT = 0x06,
        TS_SB_FILE_DATA = 0x07
    }

    /// <summary>
    /// Status of the camera tests.
    /// </summary>
    public enum Status : byte
    {
        CAMERA_TEST_RESULT_SUCCESS = 0x00,
        CAMERA_ACTION_ALREADY_ACTIVE = 0x02
    }

    /// <summary>
    /// State of a file data sub block.
    /// </summary>
    public enum TsSbFileDataState : byte
    {
        TS_SB_FILE_DATA_STATE_TRANSMITTING = 0x00
    }

    /// <summary>
    /// Sub-block ids of the read file resource messages.
    /// </summary>
    public enum TsReadFileResourceMessageSubBlockIds : byte
    {
        TS_SB_READ_FILE_DATA_STATUS = 0x01
    }
}

namespace Nokia.RD.MessageAPI.PhoneInfo
{
    /// <summary>
    /// The PhoneInfo resource.
    /// </summary>
    public static class PhoneInfoResource
    {
        /// <summary>
        /// The PhoNet resource id.
        /// </summary>
        public const byte ResourceId = 0x1B;
    }
}

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
    /// <summary>
    /// The HW components whose info the PhoneInfo server gives.
    /// </summary>
    public enum InfoComponentInfoTarget
    {
        INFO_COMPONENT_ID_DISPLAY = 0x01,
        INFO_COMPONENT_ID_CAMERA = 0x02,
        INFO_COMPONENT_ID_TOUCH = 0x03
    }
}

/*
 * Defines the enums and structs that describe a Modbus TCP Ethernet setup. An Ethernet_LINK_T
 * holds the connection settings (IP, port, protocol, timeout) and nests an Ethernet_OPERCFG_T.
 * That config holds a number base and a dictionary of Ethernet_OPER_T operations keyed by uint.
 * Each operation names a function code, slave ID, address, count, trigger mode and mapped
 * variables.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace CsP6_EthernetStructDefine
{
    public enum VAL_TYPE : int
    {
        BOOL_TYPE = 0,
        ANY_TYPE = 14,
    };

    public enum RES_TYPE : int
    {
        /// <summary>
        /// SUCCEED takes the implicit value 0, which sets it apart from the negative failure codes.
        /// </summary>
        SUCCEED,
        FAILURE = -1,
        CANCEL = -2,
    };

    /****************************以太网通讯结构体****************************************************************/

    public enum SCALE_TYPE:int
    {
        /// <summary>
        /// The values are the number bases themselves, 10 and 16.
        /// </summary>
        DECIMALISM = 10,
        HEXADECIMAL = 16,
    };

    public enum FORM_TYPE : int
    {
        LINK_CFG_FORM,
        OPER_CFG_FORM,
        ALL_CFG,
    }


    public enum PTOTOCOL_TYPE : int
    {
        MODBUSTCP_MASTER,
        MODBUSTCP_SLAVE,
    };

    public enum TRIGGER_MODE : int
    {
        CIRCULATION,
        EDGE_TAIGGER,
    };

    /// <summary>
    /// The values are the standard Modbus function code numbers, for example 0x03 for reading
    /// holding registers.
    /// </summary>
    public enum FUNCTION_CODE : int
    {
        READ_COIL = 0x01,
        READ_DISCRETE_INPUTS = 0x02,
        READ_HOLDING_REGISTERS = 0x03,
        READ_INPUT_REGISTERS = 0x04,
        WRIET_SINGLE_COIL = 0x05,
        WTITE_SINGLE_REGISTER = 0x06,
        WRITE_MULTIPLE_COILS = 0x0F,
        WRITE_MULTIPLE_REGISTERS = 0x10,
    };

    public struct Ethernet_OPER_T
    {
        public TRIGGER_MODE TriggerMode;
        public FUNCTION_CODE FunctionCode;

        public uint ID;
        public uint SlaveID;
        public uint TriggerTime;
        public uint SlaveAddress;
        public uint Count;
        public uint ResendSum;

        public String Name;
        public String FinishFlag;
        public String MapAddress;
        public String TriggerElem;



    };

    public struct Ethernet_OPERCFG_T
    {
        public SCALE_TYPE ScaleType;
        /// <summary>
        /// The dictionary is a reference, so copying this struct or its enclosing link shares the
        /// same operation set.
        /// </summary>
        public Dictionary<UInt32, Ethernet_OPER_T> DicOpet;
    }

    public struct Ethernet_LINK_T
    {
        public uint Id;
        public uint Port;
        public uint ConnNum;
        public uint Timeout;
        public PTOTOCOL_TYPE Protocol;

        /// <summary>
        /// When passed to unmanaged code, this field is sent as a 4-byte Win32 BOOL, not a single
        /// byte.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public Boolean EnCtrl;

        public String Ip;
        public String CtrlVar;
        public String VarName;

        public Ethernet_OPERCFG_T EthernetOperCfg;

    }

}

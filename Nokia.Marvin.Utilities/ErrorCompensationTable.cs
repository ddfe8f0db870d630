using System;
namespace Nokia.Marvin.Utilities
{
    // ### The error compensation table of one test adapter, edited by the ErrorCompensationTablePropertiesControl ###
    [Serializable]
    public class ErrorCompensationTable
    {
        //property for the Adapter ID
        public string AdapterId { get; set; }

        //property for the module code
        public string ModuleCode { get; set; }
    }
}

using System.Collections.Generic;
using Nokia.NtaBlockLibrary.InstrumentSubBlocks;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Pairs a measurement name with an optional SubBlock, its instrumentation results and a repeat
    /// count. Every constructor ends in the four-argument one, so InstrumentationParts is a
    /// non-null list unless someone later assigns null through its setter.
    /// </summary>
    public class BlockItem
    {

        private SubBlock subBlock;
        private string name;

        /// <summary>
        /// Uses "" rather than null so that Name equals its DefaultValue("") and the XML serializer
        /// leaves the attribute out.
        /// </summary>
        public BlockItem()
            : this("")
        {
        }

        ///<summary> Constructor </summary>
        /// <param name="name">measurment name </param>
        public BlockItem(string name)
        : this(name, null)
        {
        }

        ///<summary> Constructor </summary>
        ///<param name="name">measurment name</param>
        ///<param name="subBlock">subBlock object</param>
        public BlockItem(string name, SubBlock subBlock)
            : this(name, subBlock, null)
        {

        }

        /// <summary>
        /// The field initializer runs before any constructor body. A caller who passes no parts, or
        /// passes null, keeps this empty list.
        /// </summary>
        List<Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtension> instrumentationParts = new List<Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtension>();

        /// <summary>
        /// Starts at 1 to match DefaultValue(1), so an unchanged count is left out of the XML.
        /// </summary>
        private int noOfSubBlockOccurence = 1;

        ///<summary>Constructor </summary>
        ///<param name="name">measument name</param>
        ///<param name="subBlock">instrumentation subblock</param>
        ///<param name="instrumentParts"> instrumentation results </param>
        public BlockItem(string name, SubBlock subBlock, List<Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtension> instrumentParts)
        {
            this.Name = name;
            this.SubBlock = subBlock;
            // Passing null keeps the empty default list. A non-null list is stored by reference,
            // so later changes by the caller show up here.
            if (instrumentParts != null)
                this.instrumentationParts = instrumentParts;

        }

        /// <summary>
        /// Gets or sets of measurement name.
        /// </summary>        
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets of subBlock object.
        /// </summary>       
        public SubBlock SubBlock
        {
            get { return this.subBlock; }
            set { this.subBlock = value; }
        }


        /// <summary>
        /// Gets or sets of instrumentExtention object.
        /// </summary>
        public List<Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtension> InstrumentationParts
        {
            get { return this.instrumentationParts; }
            set { this.instrumentationParts = value; }
        }

        /// <summary>
        /// Gets the observed responses 
        /// </summary>
        /// 
        public BlockResponse Response
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets or sets number Of SubBlock Occurence.
        /// </summary>       
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.DefaultValue(1)]
        public int NoOfSubBlockOccurence
        {
            get { return noOfSubBlockOccurence; }
            set { noOfSubBlockOccurence = value; }
        }

        ///<summary> overriden ToString method </summary>
        public override string ToString()
        {
            if (this != null)
            {
                // Returns Name as it is, which is "" after the parameterless constructor.
                return this.Name;
            }
            return base.ToString();
        }
    }




}

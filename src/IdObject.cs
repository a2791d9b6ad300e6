/*
 * Holds two string ids, an internal one and a real one, and optionally the BPMN Element they
 * belong to; both ids start as empty strings.
 */
using BPMN;

namespace PJMTool
{
    public class IdObject
    {
        /// <summary>
        /// Null unless it is given to the three-argument constructor or set through NODE_ELEMENT.
        /// </summary>
        private Element element;
        private string internalID = "";
        private string realID = "";
        /// <summary>
        /// Leaves both ids empty and the element null until the properties are set.
        /// </summary>
        public IdObject() { }
        public IdObject(string intId, string realId)
        {
            this.internalID = intId;
            this.realID = realId;
        }
        public IdObject(string intId, string realId, Element el)
        {
            this.internalID = intId;
            this.realID = realId;
            this.element = el;
        }
        public string INTERNAL_ID
        {
            get
            {
                return this.internalID;
            }

            set
            {
                this.internalID = value;
            }
        }
        public string REAL_ID
        {
            get
            {
                return this.realID;
            }

            set
            {
                this.realID = value;
            }
        }
        public Element NODE_ELEMENT
        {
            get
            {
                return this.element;
            }

            set
            {
                this.element = value;
            }
        }
    }
}

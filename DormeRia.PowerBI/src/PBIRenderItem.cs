/*
 * Holds the state kept for one renderable Power BI element: its id and name, the element itself,
 * the path of a temporary image file, the size of the last render, a result status and a retry
 * counter. Every public property has an internal setter, so code outside this assembly can read
 * these values but only this assembly fills them in.
 */
using DormeRia.PowerBI.Models;
using System.Drawing;

namespace DormeRia.PowerBI
{
    public class PBIRenderItem
    {
        #region Private

        private string temporaryImageFilePath;
        /// <summary>
        /// Starts as true, so links are included unless code in this assembly turns them off.
        /// </summary>
        private bool includeLinksToPowerBI = true;
        /// <summary>
        /// Size is a value type, so until something is set this reads as 0 by 0 rather than null.
        /// </summary>
        private Size lastRenderSize;
        private string id;
        private string name;
        private IPbiRenderableElement pbiElement;
        private PBIRenderItemResultStatus status;
        private int retryCount = 0;

        #endregion

        #region Public Properties

        public string Id
        {
            get
            {
                return id;
            }

            internal set
            {
                id = value;
            }
        }
        public bool IncludeLinksToPowerBI
        {
            get
            {
                return includeLinksToPowerBI;
            }

            internal set
            {
                includeLinksToPowerBI = value;
            }
        }

        public Size LastRenderSize
        {
            get
            {
                return lastRenderSize;
            }

            internal set
            {
                lastRenderSize = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            internal set
            {
                name = value;
            }
        }

        public IPbiRenderableElement PbiElement
        {
            get
            {
                return pbiElement;
            }

            internal set
            {
                pbiElement = value;
            }
        }

        public string TemporaryImageFilePath
        {
            get
            {
                return temporaryImageFilePath;
            }

            internal set
            {
                temporaryImageFilePath = value;
            }
        }

        public PBIRenderItemResultStatus Status
        {
            get
            {
                return status;
            }

            internal set
            {
                status = value;
            }
        }

        /// <summary>
        /// Starts at 0 and can be read or written only inside the assembly. Nothing here bounds or
        /// resets it, so any retry limit must be checked by the code that increments it.
        /// </summary>
        internal int RetryCount { get => retryCount; set => retryCount = value; }

        #endregion


    }
}

using System.Collections.Generic;
using DormeRia.PowerBI.Models;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Internal class containing the state of rendering job thread
    /// </summary>
    class PBIRenderBatchJob
    {
        /// <summary>
        /// a map, created when added a job, containing the pbi items for each report and image file link
        /// </summary>
        public Dictionary<IPbiRenderableElement, PBIRenderItem> PBIItemsMap { get; set; }

        /// <summary>
        /// The request that wil generate the screenshots
        /// </summary>
        public PBIRenderRequest Request { get; set; }

        /// <summary>
        /// Current step rendering job
        /// </summary>
        public int Step { get; set; }

        /// <summary>
        /// Total steps to run
        /// </summary>
        public int totalSteps { get; set; }
    }
}

using System.Collections.Generic;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Represents the complete result for the render operation, contains a reference for the individual results of each processed items
    /// </summary>
    public class PBIRenderResponse
    {
        /// <summary>
        /// Specifies if the user cancelled the render in the middle of the operation (CheckCancel function returned true), in this situation some items might not be rendered to completion
        /// </summary>
        public bool Canceled
        {
            get;
            // Only this assembly can set it; callers read it.
            internal set;
        }

        /// <summary>
        /// Specifies the list of individual render results for the items
        /// </summary>
        public List<PBIRenderItem> Items
        {
            get;
            // Only this assembly can assign the list. Callers should not assume it is non-null
            // before a render has filled it.
            internal set;
        }

        /// <summary>
        /// Specifies the total steps for the operation, should always be Items.Count + 1 (the last one being to signal the operation is complete)
        /// </summary>
        public int TotalSteps
        {
            // Example: 3 items give 4 total steps, one per item plus the final completion step.
            get;
            internal set;
        }
    }
}

/*
 * Carries one progress report for a render run: the step reached, how many steps there are, a
 * message and the element concerned. Setters are internal, so only this assembly builds these
 * values and receivers just read them.
 */
using DormeRia.PowerBI.Models;

namespace DormeRia.PowerBI
{
    public class PBIRenderProgressEventArgs
    {
        #region Private

        private int currentStep;
        private int totalSteps;
        private string message;
        private IPbiRenderableElement pbiElement;

        #endregion

        #region Public Properties

        /// <summary>
        /// Nothing here ties CurrentStep to TotalSteps, so a reader turning them into a fraction
        /// must handle TotalSteps being 0.
        /// </summary>
        public int CurrentStep
        {
            get
            {
                return currentStep;
            }

            internal set
            {
                currentStep = value;
            }
        }

        public int TotalSteps
        {
            get
            {
                return totalSteps;
            }

            internal set
            {
                totalSteps = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }

            internal set
            {
                message = value;
            }
        }

        public IPbiRenderableElement PBIElement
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
        #endregion

    }
}

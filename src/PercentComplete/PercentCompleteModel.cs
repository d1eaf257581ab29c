namespace AlraLio.Utility.PercentComplete
{
    /// <summary>
    /// Passes progress, a message and a percentage, on to whoever listens.
    /// </summary>
    public class PercentCompleteModel
    {
        public event GenericEventWithTwoArgumentsHandler<string, int> ePercentComplete;

        public virtual void UpdateCompleteState(string strInformation, int iPercent)
        {
            GenericEventWithTwoArgumentsHandlerHelper.FireEvent(ePercentComplete, strInformation, iPercent);
        }
    }
}

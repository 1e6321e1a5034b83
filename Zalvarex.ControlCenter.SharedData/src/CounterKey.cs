namespace Zalvarex.ControlCenter.SharedData
{
    /// <summary>
    /// When a counter is in sult and we want the administrator to be able to indentify it in the UI this CounterKey will
    /// be need to describe it.
    /// </summary>
    public class CounterKey
    {
        #region Members
        /// <summary>
        /// Both identifiers default to zero until assigned; together they locate one counter within
        /// one poll definition, so neither alone identifies it.
        /// </summary>
        private int _pollDefinitionId;
        private int _counterId;
        #endregion Members

        #region Properties
        public int PollDefinitionId
        {
            get { return _pollDefinitionId; }
            set { _pollDefinitionId = value; }
        }

        public int CounterId
        {
            get { return _counterId; }
            set { _counterId = value; }
        }
        #endregion Properties

    }
}

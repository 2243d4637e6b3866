/*
 * Mutable holder for one string payload in Data.
 */
namespace RenviNor.CommonService
{
    public class Message
    {
        #region Properties
        public string Data { get; set; } 
        #endregion
    }
}

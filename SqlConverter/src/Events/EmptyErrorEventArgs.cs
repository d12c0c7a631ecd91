/*
 * Carries the name of the object whose text could not be read, fixed at construction.
 */
namespace SqlConverter.Events
{
    class EmptyErrorEventArgs
    {
        private string _name;

        public EmptyErrorEventArgs(string name)
        {
            this._name = name;
        }

        /// <summary>
        /// 이름
        /// </summary>
        public string Name
        {
            get { return this._name; }
        }
    }
}

namespace Dravotix.MVCFramework.Request {
    /// <summary>
    /// Generalization of a Request Parameter.  You can abstract data as well as a 
    /// name from whatever data you choose.
    /// </summary>
    [System.Serializable]
    public abstract class AbstractStandardRequestParameter : IRequestParameter {

        private string name;
        private object data;

        /// <summary>
        /// You can set the name of the request parameter any way you choose here.
        /// </summary>
        protected abstract string initName();

        /// <summary>
        /// initName runs from this constructor, before any derived constructor body, so it must not
        /// rely on fields set there. The name never changes afterwards.
        /// </summary>
        public AbstractStandardRequestParameter() {
            name = initName();
        }

        public string Name {
            get { return name; }
        }

        public object Data {
            get { return data; }
            set { data = value; }
        }
    }
}

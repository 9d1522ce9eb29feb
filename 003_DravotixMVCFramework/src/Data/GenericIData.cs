/*
 * Wraps one or two values of any type so they can travel as IData. Only subclasses can read or
 * replace the values, through the protected Obj and Obj2 properties.
 */
namespace Dravotix.MVCFramework.Data
{
    public class GenericIData<T> : IData
    {
        private T obj;

        public GenericIData(T obj)
		{
			this.obj = obj;
		}

        protected T Obj
        {
            get { return this.obj; }
            set { this.obj = value; }
        }
    }

    public class GenericIData<T,R> : IData
    {
        private T obj;
        private R obj2;

        public GenericIData(T obj, R obj2)
		{
			this.obj = obj;
            this.obj2 = obj2;
		}

        protected T Obj
        {
            get { return this.obj; }
            set { this.obj = value; }
        }

        protected R Obj2
        {
            get { return this.obj2; }
            set { this.obj2 = value; }
        }
    }

}

/*
 * Concrete mine factory that only sets its TypeName, and optionally its name and number, over
 * GenericMineFactory's empty message list.
 */
using UnityEngine;
namespace v1
{
    public class MineFactory : GenericMineFactory
    {
        public MineFactory() : base()
        {
            this.TypeName = "MineFactory";
        }

        public MineFactory(string mineFactoryName, int number) : base()
        {
            this.TypeName = "MineFactory";
            this.MineFactoryName = mineFactoryName;
            this.MineFactoryNumber = number;
        }
    }
}

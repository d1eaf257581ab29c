using System;
using NUnit.Framework;
using Rhino.Mocks;

namespace AlraLio.Utility.Rhino
{
    /// <summary>
    /// Base of fixtures that use RhinoMocks: a fresh repository for each test, and a replay that
    /// builds the object under test after the expectations are recorded.
    /// </summary>
    public abstract class MockTestClass
    {
        private Action _constructor;

        protected MockRepository Mocks { get; private set; }

        [SetUp]
        public void SetUp()
        {
            Mocks = new MockRepository();
            _constructor = null;
            SetupImpl();
        }

        protected abstract void SetupImpl();

        protected void StoreConstructor(Action constructor)
        {
            _constructor = constructor;
        }

        protected void ReplayAndVerify(Action action)
        {
            Mocks.ReplayAll();
            if (_constructor != null)
            {
                _constructor();
            }
            action();
            Mocks.VerifyAll();
        }
    }
}

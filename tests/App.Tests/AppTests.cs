using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace App.Tests
{
    public class AppTests
    {
        // In a domain of its own, where no culture was set before: the language goes with the thread
        // and the threads started later, not with the execution context (an AsyncLocal, whose change
        // notification Mono's thread aborts at exit broke with FailFast).
        private static void SetTheLanguage()
        {
            ExecutionContext before = ExecutionContext.Capture();
            RaltaLia.App.App.CurrentCulture = CultureInfo.GetCultureInfo("fr");
            ExecutionContext.Run(before, s => AppDomain.CurrentDomain.SetData("in an earlier context", CultureInfo.CurrentUICulture.Name), null);
            var later = new Thread(() => AppDomain.CurrentDomain.SetData("in a later thread", CultureInfo.CurrentUICulture.Name));
            later.Start();
            later.Join();
        }

        [Fact]
        public void TheLanguageStaysWithTheThreadsNotTheExecutionContext()
        {
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(AppTests).Assembly.Location) };
            AppDomain domain = AppDomain.CreateDomain("Language", null, setup);
            try
            {
                domain.DoCallBack(SetTheLanguage);
                Assert.Equal("fr", domain.GetData("in an earlier context"));
                Assert.Equal("fr", domain.GetData("in a later thread"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}

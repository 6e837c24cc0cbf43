using System;
using System.Collections.Generic;
using System.Linq;
using QuaraVik.Common;
using QuaraVik.Common.Cache;
using QuaraVik.Common.Config;
using QuaraVik.Common.Policy;
using QuaraVik.Common.Security;
using QuaraVik.SqlServer;
using QuaraVik.TaskQueue;
using QuaraVik.TaskQueue.Items;

namespace QuaraVik.Example
{
    /// <summary>
    /// Shows the library at work over the in-memory SQL Server stand-in.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            IAConfig.Source = DefaultContextSource.Create();
            IAConfig.Source.EnsureContext();

            // A few rows in the stand-in's tables: two countries and a policy setting.
            ConfigProvider.Countries[""] = new List<CountryStub>
            {
                new CountryStub { CountryCode = "NO", CountryName = "Norway" },
                new CountryStub { CountryCode = "DE", CountryName = "Germany" },
            };
            ConfigProvider.PolicySettings.Add(new PolicySettingEntity { Name = "MaxGroupSessionAttendees", PropertyTypeName = "Int32", ValueAsString = "4" });

            // A registration token, queued for the registration mail, then read back from the queue.
            var token = new RegistrationToken { GivenName = "Ada", FamilyName = "Lovelace", EmailAddress = "ada@example.org", Currency = "EUR", Country = "GB" };
            string encrypted;
            token.Encrypt(out encrypted);
            Console.WriteLine("Enqueue registration mail: {0}", QueueManager.EnqueueSendRegisterUser(token));

            var item = (QueuedSendRegisterUser)QueueProvider.Packets.Last().Deserialize();
            Console.WriteLine("Queued item: {0}, for {1}", item.ItemType, item.Token.EmailAddress);

            RegistrationToken decrypted;
            Console.WriteLine("Decrypt and verify the token: {0}, for {1}", RegistrationToken.DecryptAndVerify(encrypted, out decrypted), decrypted.EmailAddress);
            Console.WriteLine("Decrypt and verify a garbage token: {0}", RegistrationToken.DecryptAndVerify("not a token", out decrypted));

            // Reference data and policy, through the caches.
            Console.WriteLine("Countries: {0}", string.Join(", ", CountryCache.GetInvariantCountries().Select(c => c.CountryCode + " " + c.CountryName)));
            Console.WriteLine("MaxGroupSessionAttendees: {0} (default {1})", PolicyCache.Current.MaxGroupSessionAttendees.Value, PolicyCache.Current.MaxGroupSessionAttendees.DefaultValue);

            IAConfig.Source.ReleaseContext();
        }
    }
}

/*
 * Exercises PolicyCache.Current, a static snapshot built from the rows in
 * ConfigProvider.PolicySettings. Stored values override defaults, each row is parsed by its
 * declared type name, and the snapshot is rebuilt only after its refresh date has passed. The
 * helpers add rows, force a reload by rewinding the private refresh date through reflection, and
 * remove the rows afterwards. This lets every test share one cache without seeing another test's
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using QuaraVik.Common.Policy;
using QuaraVik.SqlServer;
using Xunit;

namespace QuaraVik.Tests
{
    public class PolicyTests
    {
        // PolicyCache.Current is static and reloads only once its refresh date has passed: expire it (and drop it) here.
        static void Expire(bool dropCache = false)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(PolicyCache).GetField("_nextRefreshDate", flags).SetValue(null, DateTime.MinValue);
            // Clearing _current as well leaves no earlier snapshot to fall back on, which the test
            // for a missing settings table needs.
            if (dropCache)
                typeof(PolicyCache).GetField("_current", flags).SetValue(null, null);
        }

        // Stores the (name, type, value) rows, runs the test on a freshly loaded cache, then takes the rows out again.
        static void WithSettings(Action<List<PolicySettingEntity>> test, params string[] nameTypeValue)
        {
            var rows = new List<PolicySettingEntity>();
            // Arguments come in triples, so each row takes elements i, i+1 and i+2; a trailing
            // incomplete triple would index past the end.
            for (int i = 0; i < nameTypeValue.Length; i += 3)
                rows.Add(new PolicySettingEntity { Name = nameTypeValue[i], PropertyTypeName = nameTypeValue[i + 1], ValueAsString = nameTypeValue[i + 2] });
            ConfigProvider.PolicySettings.AddRange(rows);
            // Without this, a snapshot that has not yet expired would be returned and the new rows
            // would not be seen.
            Expire();
            try
            {
                test(rows);
            }
            finally
            {
                // Rows are removed by object identity, so only this call's rows go; expiring again
                // makes the next reader rebuild from the restored list.
                ConfigProvider.PolicySettings.RemoveAll(rows.Contains);
                Expire();
            }
        }

        [Fact]
        public void CurrentGivesStoredSettingsOverDefaultsAndReloadsAfterItsExpiration()
        {
            WithSettings(rows =>
            {
                Assert.Equal("first@policy.example", PolicyCache.Current.NoReplyEmailAddress.Value);
                // The stored 0.3 s expiration replaces the default, which is what lets the reload
                // below happen inside the test's 400 ms sleep.
                Assert.Equal(TimeSpan.FromMilliseconds(300), PolicyCache.Current.PolicyCacheExpiration.Value);
                // No row is stored for TransactionHistoryScope here, so its default of 12 shows
                // through.
                Assert.Equal(12, PolicyCache.Current.TransactionHistoryScope.Value);
                // Editing the row in place changes the source but not the loaded snapshot, which
                // keeps answering until its 300 ms lifetime has passed; the 400 ms sleep outlasts
                // that, so the next read reloads.
                rows[0].ValueAsString = "second@policy.example";
                Assert.Equal("first@policy.example", PolicyCache.Current.NoReplyEmailAddress.Value);
                Thread.Sleep(400);
                Assert.Equal("second@policy.example", PolicyCache.Current.NoReplyEmailAddress.Value);
            }, "NoReplyEmailAddress", "String", "first@policy.example", "PolicyCacheExpiration", "TimeSpan", "00:00:00.3");
        }

        [Fact]
        public void StoredValuesAreParsedByTheirTypeAndAWrongTypeKeepsTheDefault()
        {
            WithSettings(rows =>
            {
                // The snapshot is read once so every assertion below checks the same load.
                PolicyCache policy = PolicyCache.Current;
                Assert.True(policy.PayPalTestMode.Value);
                Assert.Equal(42, policy.MaxGroupSessionAttendees.Value);
                Assert.Equal(TimeSpan.FromMinutes(150), policy.ServiceQuoteDuration.Value);
                Assert.Equal(new DateTime(2011, 2, 3), policy.SystemGenesisDate.Value);
                Assert.Equal("NO", policy.SystemInvoiceCountry.Value.Code);
                Assert.Equal(new Size(200, 100), policy.ProfileImageSize.Value);
                // CompanyLogoSize keeps its default because "wide" does not parse as a Size.
                Assert.Equal(new Size(300, 150), policy.CompanyLogoSize.Value);
                Assert.Equal("Bergen", policy.SystemInvoiceCity.Value);
                // This row declares String instead of a numeric type, so it is ignored and the
                // default of 12 remains: the wrong-type case named by the test.
                Assert.Equal(12, policy.TransactionHistoryScope.Value);
            },
                "PayPalTestMode", "Bool", "True",
                "MaxGroupSessionAttendees", "Int32", "42",
                "ServiceQuoteDuration", "TimeSpan", "02:30:00",
                "SystemGenesisDate", "DateTime", "2011-02-03",
                "SystemInvoiceCountry", "CountryCode", "NO",
                "ProfileImageSize", "Size", "200, 100",
                "CompanyLogoSize", "Size", "wide",
                "SystemInvoiceCity", "String", "Bergen",
                "TransactionHistoryScope", "String", "24");
        }

        [Fact]
        public void WithoutStoredSettingsTheLastCacheIsKeptAndWithoutOneItThrows()
        {
            // The list reference is kept so the finally block restores the very object that other
            // tests add rows to.
            List<PolicySettingEntity> saved = ConfigProvider.PolicySettings;
            try
            {
                PolicyCache last = PolicyCache.Current;
                // With no settings table, an expired reload is expected to keep the previous
                // snapshot, and Current returns that same instance.
                ConfigProvider.PolicySettings = null;
                Expire();
                Assert.Same(last, PolicyCache.Current);
                // Once no snapshot exists either, Current must throw exactly Exception, since
                // Assert.Throws does not accept derived types.
                Expire(dropCache: true);
                Assert.Throws<Exception>(() => PolicyCache.Current);
            }
            finally
            {
                ConfigProvider.PolicySettings = saved;
                Expire();
            }
        }

        [Fact]
        public void SmtpConfigIsBuiltFromTheSettingsOfItsModeAndIsReadOnly()
        {
            WithSettings(rows =>
            {
                // SmtpConfig is built from the Smtp rows according to SmtpSendMode; in Network
                // mode it takes the host, port, authentication mode and user name.
                SmtpConfig network = PolicyCache.Current.SmtpConfig;
                Assert.Equal(SmtpSendMode.Network, network.SendMode);
                Assert.Equal("smtp.policy.example", network.SmtpHost);
                Assert.Equal(2525, network.SmtpPort);
                Assert.Equal(SmtpAuthenticationMode.SpecifiedCredentials, network.AuthenticationMode);
                Assert.Equal("sender", network.SmtpUsername);
                // The built config is read-only: assigning a property throws
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => network.SmtpHost = "other");

                // After the mode row is switched and the snapshot expired, the rebuilt config
                // takes only the pickup directory and leaves SmtpHost null, although that row is
                // still stored.
                rows[0].ValueAsString = "SpecifiedPickupDirectory";
                Expire();
                SmtpConfig pickup = PolicyCache.Current.SmtpConfig;
                Assert.Equal(SmtpSendMode.SpecifiedPickupDirectory, pickup.SendMode);
                Assert.Equal("/var/mail/pickup", pickup.SmtpPickupDirectory);
                Assert.Null(pickup.SmtpHost);
                Assert.Throws<InvalidOperationException>(() => pickup.SmtpPickupDirectory = "other");
            },
                "SmtpSendMode", "String", "Network",
                "SmtpHost", "String", "smtp.policy.example",
                "SmtpPort", "Int32", "2525",
                "SmtpAuthenticationMode", "String", "SpecifiedCredentials",
                "SmtpUsername", "String", "sender",
                "SmtpPickupDirectory", "String", "/var/mail/pickup");
        }
    }
}

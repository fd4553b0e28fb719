/*
 * Picks the signing certificate from the current user's personal store, either interactively or by
 * thumbprint. The interactive path keeps only time-valid certificates, lets the user choose one in
 * a dialog, warns when it expires within about 30 days and verifies it, wrapping any failure in a
 * new Exception. The thumbprint path returns the first match or null.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace calneLio
{
    class CertClass
    {
        internal static X509Certificate2 GetCertificate()
        {
            X509Certificate2Collection chosenCerts = null;
            X509Certificate2Collection validCerts = null;
            X509Certificate2 cert = null;

            X509Store certStore = null;

            try
            {
                certStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                GetCollection(ref validCerts, ref certStore);

                if (validCerts.Count == 0)
                    throw new Exception("Na postaji ne najdem nobenega certifikata za podpisovanje!");

                // SingleSelection means chosenCerts holds at most one entry, so the loop below
                // runs once and cert ends up as that certificate.
                chosenCerts = X509Certificate2UI.SelectFromCollection(validCerts, "Certificate Select", "Select a certificate from the following list to get information on that certificate", X509SelectionFlag.SingleSelection);



                if (chosenCerts.Count == 0)
                    throw new Exception("Niste izbrali certifikata", new Exception("Niste izbrali certifikata"));

                //preverimo pravilnosti vseh certifikatov v kolekciji

                X509Certificate2Enumerator certEnumerator = chosenCerts.GetEnumerator();
                while (certEnumerator.MoveNext())
                {
                    cert = certEnumerator.Current;
                    DateValidityCheck(cert);
                    cert.Verify();
                }


            }
            catch (System.Security.Cryptography.CryptographicException ce)
            {
                throw new Exception("Neuspešno branje certifikata iz certifikatne shrambe!!!" + ce);
            }
            catch (Exception ex)
            {
                // This catch also receives the two exceptions thrown above for an empty store or
                // an empty choice, so callers see those messages wrapped inside this one.
                throw new Exception("Neuspešna izbira certifikata!!!" + ex);
            }
            finally
            {
                // Clearing only empties the collections; the chosen certificate object stays
                // referenced by cert and is still returned.
                if (validCerts != null) { validCerts.Clear(); validCerts = null; }
                if (chosenCerts != null) { chosenCerts.Clear(); chosenCerts = null; }
            }
            return cert;

        }


        private static void GetCollection(ref X509Certificate2Collection collection, ref X509Store store)
        {
            // OpenExistingOnly makes Open throw rather than create the store when it does not
            // exist.
            store.Open(OpenFlags.ReadWrite | OpenFlags.OpenExistingOnly);
            collection = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, true);
            store.Close();
        }


        private static void DateValidityCheck(X509Certificate2 cert)
        {
            TimeSpan remaining = cert.NotAfter.Subtract(DateTime.Now);
            // Days are rounded to whole numbers before comparing: 29.6 days left rounds to 30 and
            // shows no message, while 29.4 rounds to 29 and shows it.
            if (Math.Round(remaining.TotalDays, 0) < 30)
            {
                System.Windows.Forms.MessageBox.Show("Certifikat vam poteče v " + Math.Round(remaining.TotalDays, 0).ToString() + " dneh. " + Environment.NewLine + "Kontaktirajete agencijo, ki vam je izdala certifikat.", "Veljavnost certifikata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Unlike the interactive overload, validOnly is false here, so a certificate with a
        /// matching thumbprint is returned even if it is expired.
        /// </summary>
        internal static X509Certificate2 GetCertificate(string thumbprint)
        {
            X509Store certStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            certStore.Open(OpenFlags.ReadWrite | OpenFlags.OpenExistingOnly);

            X509Certificate2Collection foundCerts = certStore.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);

            certStore.Close();

            return foundCerts.Count == 0 ? null : foundCerts[0];
        }
    }
}

/*
 * Answers whether each of four features (ADCR, GPCR, ECR, RW) is licensed. It does so by comparing
 * the product name a LicenseHelper reports against a fixed list of names for that feature. Each
 * method tries its list twice, first with the helper's enterprise postfix appended to every name
 * and then with the bare names, and returns true on the first exact match. The lists overlap, so
 * one active product can enable several features. Nothing is cached, so each call reflects
 * whatever product the helper reports at that moment.
 */
using System;
using EllaVanLib;

namespace sessioninterfaces.License
{
    public class ADCR_License
    {
        EllaVanLib.LicenseHelper m_lh = null;

        /// <summary>
        /// Stores the helper without a null check; a null helper makes every Is...Enabled call
        /// throw NullReferenceException on its first comparison.
        /// </summary>
        public ADCR_License(LicenseHelper _m_lh)
        {
            m_lh = _m_lh;
        }

        /// <summary>
        /// True for the ADCR, GPCR and ECR families, their PLUS variants, TESTCR and TESTGPCR. For
        /// example, an active product of GPCRPLUS passes here but fails IsGPCREnabled, IsECREnabled
        /// and IsRWEnabled, because none of those lists it.
        /// </summary>
        public bool IsADCREnabled()
        {
            // String.Compare with no options is case- and culture-sensitive, so a name in a
            // different case does not match. The || chain stops at the first match, but
            // GetActiveProduct and EnterprisePostfix are called again for every name it reaches.
            if (System.String.Compare(m_lh.GetActiveProduct(), "ADCR" + m_lh.EnterprisePostfix()) == 0 || 
				System.String.Compare(m_lh.GetActiveProduct(), "ADCRPLUS" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "GPCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "GPCRPLUS" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "ECR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "ECRPLUS" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TESTCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TESTGPCR" + m_lh.EnterprisePostfix()) == 0)
            {
                return true;
            }
            else
            {
				// Reached only when no postfixed name matched; this bare-name list holds the same
				// eight names as the postfixed list.
				if (System.String.Compare(m_lh.GetActiveProduct(), "ADCR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "GPCR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "ECR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "TESTCR") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "TESTGPCR") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "ADCRPLUS") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "GPCRPLUS") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "ECRPLUS") == 0)
				{
					return true;
				}
                return false;
            }
        }

        /// <summary>
        /// Accepts GPCR, ADCR, REPORTER, RW, ECR, ECRPLUS, TESTCR and TESTGPCR, each with or
        /// without the postfix; GPCRPLUS and ADCRPLUS appear in neither list, so they do not enable
        /// this feature.
        /// </summary>
        public bool IsGPCREnabled()
        {
            if (System.String.Compare(m_lh.GetActiveProduct(), "GPCR" + m_lh.EnterprisePostfix()) == 0 || 
                System.String.Compare(m_lh.GetActiveProduct(), "ADCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "REPORTER" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "RW" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "ECR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "ECRPLUS" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TESTCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TESTGPCR" + m_lh.EnterprisePostfix()) == 0)
            {
                return true;
            }
            else
            {
				// Holds the same names as the postfixed list above in a different order; the order
				// only affects how many comparisons run before a match.
				if (System.String.Compare(m_lh.GetActiveProduct(), "GPCR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "ADCR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "REPORTER") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "RW") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "ECR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "TESTCR") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "TESTGPCR") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "ECRPLUS") == 0)
				{
					return true;
				}
                return false;
            }
        }

        /// <summary>
        /// Accepts ECR, ECRPLUS, GPOM, TOOLKIT, ADCR, GPCR, TESTCR and TESTGPCR, with or without
        /// the postfix; the PLUS forms of ADCR and GPCR are in neither list.
        /// </summary>
        public bool IsECREnabled()
        {
            if (System.String.Compare(m_lh.GetActiveProduct(), "ECR" + m_lh.EnterprisePostfix()) == 0 || 
                System.String.Compare(m_lh.GetActiveProduct(), "ECRPLUS" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare( m_lh.GetActiveProduct(), "GPOM" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TOOLKIT" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "ADCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "GPCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TESTCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TESTGPCR" + m_lh.EnterprisePostfix()) == 0)
            {
                return true;
            }
            else
            {
				if (System.String.Compare(m_lh.GetActiveProduct(), "ECR") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "ECRPLUS") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "GPOM") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "TOOLKIT") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "ADCR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "GPCR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "TESTCR") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "TESTGPCR") == 0)
				{
					return true;
				}
                return false;
            }
        }

        /// <summary>
        /// The widest check, with nine names, and the only one that accepts OTHER; it also accepts
        /// RW, ADCR, GPOM, TOOLKIT, ECR, GPCR, TESTCR and TESTGPCR. An active product of REPORTER
        /// fails here even though IsGPCREnabled accepts it.
        /// </summary>
        public bool IsRWEnabled()
        {
            if (System.String.Compare(m_lh.GetActiveProduct(), "RW" + m_lh.EnterprisePostfix()) == 0 || 
                System.String.Compare(m_lh.GetActiveProduct(), "ADCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "GPOM" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "OTHER" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TOOLKIT" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "ECR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "GPCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TESTCR" + m_lh.EnterprisePostfix()) == 0 ||
                System.String.Compare(m_lh.GetActiveProduct(), "TESTGPCR" + m_lh.EnterprisePostfix()) == 0)
            {
                return true;
            }
            else
            {
               
				// Bare-name fallback with the same nine names, so RW matches whether or not the
				// active product carries the postfix.
				if (System.String.Compare(m_lh.GetActiveProduct(), "RW") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "ADCR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "GPOM") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "OTHER") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "TOOLKIT") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "ECR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "GPCR") == 0 ||
					System.String.Compare(m_lh.GetActiveProduct(), "TESTCR") == 0 ||
                    System.String.Compare(m_lh.GetActiveProduct(), "TESTGPCR") == 0)
				{
					return true;
				}
                // Any name outside both lists, including a listed product reported in a different
                // case, ends here as unlicensed.
                return false;
            }
        }
    }
}

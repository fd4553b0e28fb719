/*
 * Summarizes a document's links to others. It has flags for addendum, replaced, replacement and
 * signature, and counts of addendums and signatures. Each flag and its count are set
 * independently.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8C81BC24-B542-435E-B58B-64AD123F2566")]
	public class xdsDocumentRelationsSummary : ixdsDocumentRelationsSummary
	{
		public bool addendum { get; set; }

		public int addendums { get; set; }

		public bool replaced { get; set; }

		public bool replacement { get; set; }

		public bool signature { get; set; }

		public int signatures { get; set; }
	}
}

/*
 * Holds two leader-line counts, a first leader index and an annotative scale together.
 */
namespace Telrarex . Entities {
	public struct MleaderData {
		public int	NumLeaderLines0 ;
		public int	NumLeaderLines1 ;
		public int	FirstLeaderIndex ;
		public double AnnotativeScale ;
	}
}

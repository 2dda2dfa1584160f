// Human: the constants the tour, ranking and load code name (aliases of this game's own values where they mean the same).
namespace game
{
	public partial class Human
	{
		public const int TYPE_HUMAN = TYPE_RESIDENT;
		public const int TYPE_PRESIDENT = TYPE_RESIDENT;

		// Human type of a tour guest; Character.animalType_ of the tour's special guests.
		public const int ANIMAL_HUMAN = TYPE_CUSTOMER;
		public const int ANIMAL_NATIVE = TYPE_ANIMAL;
		public const int ANIMAL_FAIRIES = 3;
		public const int ANIMAL_ALIEN = 4;

		// Character flag: may be a customer.
		public const int F_NATIVE = 8;
		public const int F_PAY = FLAG_TOUR;
		public const int F_GROUP_INVITE_NEW = FLAG_TOUR_WAIT;
		public const int FLAG_OUT = FLAG_EXIT;
		public const int FLAG_IMPR_POWER_UP = 1 << 15;
		public const int FLAG_IMPR_ADVERTISE = 1 << 16;

		// Character state: already invited with a group.
		public const int S_GROUP_INVITE = 2;
		public const int STD_STAND = 20;
		public const int VISIT_FRAME = 120;
	}
}

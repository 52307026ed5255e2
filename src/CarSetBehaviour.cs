/*
 * Runs a car that brings a restaurant client. attachPassengerAndCome parents the client to the car
 * hidden, marks the car not ready and plays DriveIn. stopAndShowPassenger stops the body
 * animations and, half a second later, reveals the client with a sound and a panda animation. A
 * touch release while no animation plays hands a visible passenger back to the MainBehaviour
 * object, asks it to seat the waiting animal, and drives out; setCarToReady frees the car again.
 */
using UnityEngine;

public class CarSetBehaviour : MonoBehaviour
{
	private bool carIsReady = true;
	
	private MainBehaviour mainBehaviour;
	private PandaBehaviour panda;
	
	private Animation[] carBodyAnimations;	
	
	private Transform passengerMarker;
	private RestaurantClientBehaviour passenger;
								
	public AudioClip carOpen;
    public AudioClip carStop;
	public AudioClip carDriveAway;
	
	void Start()
	{
		mainBehaviour = (MainBehaviour)FindObjectOfType(typeof(MainBehaviour));
		panda = (PandaBehaviour)FindObjectOfType(typeof(PandaBehaviour));
		carBodyAnimations = getCarBodyAnimations();
		passengerMarker = transform.FindChild("CarPassengerMarker");
	}
	
	void Update()
	{
		
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		// Touches are ignored while DriveIn, DriveOut or PassBy is still playing.
		if (!animation.isPlaying) {
			detachPassengerAndLeave();
		}
	}
		
	private Animation[] getCarBodyAnimations() {
		Transform cover = transform.FindChild("Car");
		return cover.GetComponentsInChildren<Animation>();
	}
	
	public void attachPassengerAndCome(RestaurantClientBehaviour passenger) {
		carIsReady = false;
		collider.enabled = true;
		attachPassenger(passenger);
		setPassengerVisible(false);
		playDriveIn();
	}
	
	private void attachPassenger(RestaurantClientBehaviour passenger) {
		this.passenger = passenger;
		this.passenger.transform.parent = transform;
		// Subtracting the feet position places the passenger's feet, not its pivot, on the marker.
		this.passenger.transform.localPosition = passengerMarker.localPosition - passenger.getFeetPosition();
		this.passenger.setCollider(false);
	}
	
	private void detachPassengerAndLeave() {
		// Visibility acts as the arrival flag: the passenger stays hidden until showPassenger, so
		// a tap before that does nothing.
		if (isPassengerVisible()) {
			passenger.transform.parent = mainBehaviour.transform;
			passenger.setCollider(true);
			mainBehaviour.putWaitingAnimalToSit();
			// The car's collider stays off until the next attachPassengerAndCome turns it back on.
			collider.enabled = false;
			playDriveOut();
		}
	}
	
	public void stopAndShowPassenger() {
		audio.PlayOneShot(carStop);
		
		setMovementAnimation(false);
		// Invoke by method name delays the reveal by 0.5 seconds after the stop sound.
		Invoke("showPassenger", 0.5f);
	}
	
	private void showPassenger() {
		audio.PlayOneShot(carOpen);
		panda.playRandomAnimation();
		setPassengerVisible(true);
	}
	
	private void setPassengerVisible(bool isVisible) {
		passenger.renderer.enabled = isVisible;
	}
	
	private bool isPassengerVisible() {
		return passenger.renderer.enabled;
	}
	
	private void playDriveIn() {
		animation.Play("DriveIn");
	}
	
	private void playDriveOut() {
		audio.PlayOneShot(carDriveAway);
		animation.Play("DriveOut");
	}
	
	public void playMovementAnimation() {
		foreach (Animation animation in carBodyAnimations) {
			animation.Play();
		}
	}
	
	private void setMovementAnimation(bool isPlaying) {
		foreach (Animation animation in carBodyAnimations) {
			if (isPlaying) {
				animation.Play();
			} else {
				animation.Stop();
			}
		}
	}
	
	public void setCarToReady() {
		carIsReady = true;
		setMovementAnimation(false);
	}
	
	public bool isReady() {
		return carIsReady;
	}
	
	public void playPassBy() {
		animation.Play("PassBy");
	}
}

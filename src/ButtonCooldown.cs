/*
 * Runs an item button through a usage phase, a cooldown phase and an idle phase, each advanced per
 * frame in Update by flags set through the public methods. usage() starts the usage countdown,
 * shown as a shrinking cooldownImage fill. When that countdown reaches zero, coolDown() raises
 * amount by WeaponsController's increasePerConsume and either starts the cooldown fill or, for
 * affordable consumables, skips it. setTemporaryUsageCooldown swaps in one-off timings held in the
 * temp fields, and Update follows its tempActive branch until that cooldown ends. While idle, the
 * button is interactable when amount is no more than GameController.instance.coins, and it pulses
 * its scale between 0.95 and 1.05.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCooldown : MonoBehaviour
{
    public Button button { get; set; }

    public Image image { get; set; }

    [SerializeField]
    private float cooldownTime = 5;

    [SerializeField]
    private float usageTime = 5;

    public Sprite emptySlotImage;

    public Image cooldownImage;

	public Text txt_lvl_amount;

	public AudioClip soundAvailable;

	public AudioClip soundUse;

	public Image Coins;

    private float currentCooldownTime;

    private float currentUsageTime;

	private bool tempActive;

	private float tempCooldownTime;

	private float tempUsageTime;

    private bool startCooldown;

    private bool startUsing;

	private float amount;

	private bool consume;

    private bool isShotgun;

    private bool isLaser;

	private bool isHeal;

	/// <summary>
	/// Remembers the last affordability result, so the availability sound plays once per change
	/// rather than every frame.
	/// </summary>
	private bool itemReady = true;

	private float growTimer;

	/// <summary>
	/// growTimer counts up to growTime, and each time it fills, isGrow flips, so the scale reverses
	/// direction every 0.4 seconds.
	/// </summary>
	private float growTime = 0.4f;

	private bool isGrow;

	private Vector3 minScale = new Vector3(0.95f, 0.95f, 0.95f);

	private Vector3 maxScale = new Vector3(1.05f, 1.05f, 1.05f);

    void Awake()
    {
        button = GetComponent<Button>();

        image = GetComponent<Image>();        
    }

	public void setCooldownTime(float time) 
	{
		cooldownTime = time;
	}

	public void setUsageTime(float time) 
	{
		usageTime = time;
	}

    public void setConsumable(bool consumable)
    {
        consume = consumable;
    }

    public void setShotgun(bool set = true)
    {
        isShotgun = set;
    }

    public void setLaser(bool set = true)
    {
        isLaser = set;
    }

	public void setHeal(bool set = true) 
	{
		isHeal = set;
	}

    public bool checkShotgun()
    {
        return isShotgun;
    }

    public bool checkLaser()
    {
        return isLaser;
    }

	public void setTemporaryUsageCooldown(float useTime, float cooldownTime)
	{
		tempCooldownTime = cooldownTime;

		// tempActive makes Update divide by tempUsageTime and tempCooldownTime instead of the
		// serialized times; the flag clears itself when that cooldown completes.
		tempActive = true;

		usage ();

		// Must follow usage(), which resets currentUsageTime and tempUsageTime to usageTime.
		tempUsageTime = useTime;

		currentUsageTime = useTime;
	}

    /// <summary>
    /// A negative amount is stored but leaves the label's visibility as it was, since neither
    /// branch matches.
    /// </summary>
    public void setAmount(int amount = 1)
    {
		this.amount = amount;

        if (amount > 0)
        {
			txt_lvl_amount.text = ((int)amount).ToString();

			txt_lvl_amount.gameObject.SetActive(true);
        }

        if (amount == 0)
        {
			txt_lvl_amount.gameObject.SetActive(false);
        }
    }

    public void usage()
    {
        startUsing = true;

        currentUsageTime = usageTime;

		tempUsageTime = usageTime;

        // Stays false until a cooldown completes or an idle or heal check finds the button usable
        // again.
        button.interactable = false;

        cooldownImage.gameObject.SetActive(true);

		if(soundUse != null)
		AudioSource.PlayClipAtPoint (soundUse, GameController.instance.camera.transform.position);
    }

    public void deactivate()
    {
        gameObject.SetActive(false);
    }

    public void reset()
    {
        button.interactable = false;

		amount = 0;

        image.sprite = emptySlotImage;

		txt_lvl_amount.gameObject.SetActive (false);
    }

    /// <summary>
    /// Update calls this when the usage countdown reaches zero; the grey tint stays until a
    /// completed cooldown or an idle check restores white.
    /// </summary>
    public void coolDown()
    {
        startUsing = false;

        currentUsageTime = 0;

		cooldownImage.color = new Color (0.5f, 0.5f, 0.5f);

		// For a heal button with WeaponsController.instance.recentHeal set, the same increase is
		// applied and the flag is then cleared.
		if(!isHeal || !WeaponsController.instance.recentHeal)
		amount += WeaponsController.instance.increasePerConsume;

		else 
		{
			amount += WeaponsController.instance.increasePerConsume;
		
			WeaponsController.instance.recentHeal = false;
		}

		txt_lvl_amount.text = amount.ToString();
		
		// Example: with consume set, amount 10 and 25 coins, the cooldown is skipped; itemReady
		// false then lets an idle branch re-enable the button and play soundAvailable on a later
		// frame.
		if (consume && amount <= GameController.instance.coins) 
		{
			cooldownImage.gameObject.SetActive(false);

			itemReady = false;
		}

		else 
		{
			// Reached when the item is not consumable or amount exceeds the current coins; the
			// fill then runs from zero up to the cooldown time.
			startCooldown = true;

			currentCooldownTime = 0;

			button.interactable = false;

			cooldownImage.gameObject.SetActive (true);
		}
    }

    public void setImage(Sprite image)
    {
        this.image.sprite = image;

        cooldownImage.sprite = image;

        // Resetting consume and calling setAmount() puts the slot back to a non-consumable with
        // amount 1.
        consume = false;

		setAmount ();
    }

    void Update()
    {
		if(tempActive)
		{
			if (startUsing) 
			{
				currentUsageTime -= Time.deltaTime;

				// The fill shrinks from 1 to 0; for example, useTime 4 after 1 second gives 3/4.
				cooldownImage.fillAmount = currentUsageTime / tempUsageTime;

				growTimer += Time.deltaTime;

				var t = growTimer / growTime;

				if (t > 1) 
				{
					t = 1;
				}

				if (isGrow) 
				{
					gameObject.transform.localScale = Vector3.Lerp (minScale, maxScale, t);
				} 
				else 
				{
					gameObject.transform.localScale = Vector3.Lerp (maxScale, minScale, t);
				}

				if (t >= 1) 
				{
					growTimer = 0;

					isGrow = !isGrow;
				}

	            // Scale is restored to one before coolDown, so the pulse does not leave the button
	            // mid-size.
	            if (currentUsageTime <= 0)
	            {
					gameObject.transform.localScale = Vector3.one;

	                coolDown();
	            }
	        } 

			else if (startCooldown) 
			{
	            currentCooldownTime += Time.deltaTime;

				cooldownImage.fillAmount = currentCooldownTime / tempCooldownTime;

				if (currentCooldownTime >= tempCooldownTime)
				{
					startCooldown = false;

		            currentCooldownTime = 0;

		            button.interactable = true;

					// Clearing tempActive sends later uses back to the serialized usageTime and
					// cooldownTime.
					tempActive = false;

		            cooldownImage.gameObject.SetActive(false);

					cooldownImage.color = new Color (1, 1, 1);

				}
			}

			else if (amount <= GameController.instance.coins && !itemReady) 
			{
				button.interactable = true;

				cooldownImage.gameObject.SetActive (false);

				if(soundAvailable != null)
				AudioSource.PlayClipAtPoint (soundAvailable, GameController.instance.camera.transform.position);

				cooldownImage.color = new Color (1, 1, 1);

				itemReady = true;
			}

			else if (itemReady && amount > GameController.instance.coins) 
			{
				button.interactable = false;

				cooldownImage.gameObject.SetActive (false);

				itemReady = false;
			}

			if (button.interactable) 
			{
				growTimer += Time.deltaTime;

				var t = growTimer / growTime;

				if (t > 1) 
				{
					t = 1;
				}

				if (isGrow) 
				{
					gameObject.transform.localScale = Vector3.Lerp (minScale, maxScale, t);
				} 
				else 
				{
					gameObject.transform.localScale = Vector3.Lerp (maxScale, minScale, t);
				}

				if (t >= 1) 
				{
					growTimer = 0;

					isGrow = !isGrow;
				}
			} 
			else 
			{
				gameObject.transform.localScale = Vector3.one;
			}
		}

		else if (startUsing) 
		{
			currentUsageTime -= Time.deltaTime;

			// Same countdown as the temporary branch, but measured against the serialized
			// usageTime.
			cooldownImage.fillAmount = currentUsageTime / usageTime;

			growTimer += Time.deltaTime;

			var t = growTimer / growTime;

			if (t > 1) 
			{
				t = 1;
			}

			if (isGrow) 
			{
				gameObject.transform.localScale = Vector3.Lerp (minScale, maxScale, t);
			} 
			else 
			{
				gameObject.transform.localScale = Vector3.Lerp (maxScale, minScale, t);
			}

			if (t >= 1) 
			{
				growTimer = 0;

				isGrow = !isGrow;
			}

			if (currentUsageTime <= 0)
			{
				coolDown();
			}
		} 

		else if (startCooldown) 
		{
			currentCooldownTime += Time.deltaTime;

			cooldownImage.fillAmount = currentCooldownTime / cooldownTime;

			if (currentCooldownTime >= cooldownTime)
			{
				startCooldown = false;

				currentCooldownTime = 0;

				button.interactable = true;

				cooldownImage.gameObject.SetActive(false);

				cooldownImage.color = new Color (1, 1, 1);
			}
		}

		else 
		{
			// Heal buttons skip this check, and the isHeal block below sets their interactable
			// state instead.
			if (!isHeal) 
			{
				if (amount <= GameController.instance.coins && !itemReady) 
				{
					button.interactable = true;

					cooldownImage.gameObject.SetActive (false);

					if(soundAvailable != null)
					AudioSource.PlayClipAtPoint (soundAvailable, GameController.instance.camera.transform.position);

					cooldownImage.color = new Color (1, 1, 1);

					itemReady = true;
				}

				else if (itemReady && amount > GameController.instance.coins) 
				{
					button.interactable = false;

					cooldownImage.gameObject.SetActive (false);

					itemReady = false;
				}
			}

			if (button.interactable) 
			{
				growTimer += Time.deltaTime;

				var t = growTimer / growTime;

				if (t > 1) 
				{
					t = 1;
				}

				if (isGrow) 
				{
					gameObject.transform.localScale = Vector3.Lerp (minScale, maxScale, t);
				} 
				else 
				{
					gameObject.transform.localScale = Vector3.Lerp (maxScale, minScale, t);
				}

				if (t >= 1) 
				{
					growTimer = 0;

					isGrow = !isGrow;
				}
			} 
			else 
			{
				gameObject.transform.localScale = Vector3.one;
			}
		}

		// Runs after whichever branch ran above in the same frame, so for heal buttons it decides
		// the final interactable state and scale, even during usage or cooldown.
		if (isHeal) 
		{
			// Example: 100 health of 100, or amount 30 with only 20 coins, disables the button.
			if (GameController.instance.currentHealth >= GameController.instance.maxHealth || amount > GameController.instance.coins) 
			{
				if (button.interactable) 
				{
					button.interactable = false;
				}
			} 

			else if (GameController.instance.currentHealth < GameController.instance.maxHealth && amount <= GameController.instance.coins)
			{
				button.interactable = true;
			}

			if (button.interactable) 
			{
				// With maxHealth 100, health 19 pulses at twice the speed (one half-cycle every
				// 0.2 seconds), while health 20 keeps the button at normal scale.
				if (GameController.instance.currentHealth < GameController.instance.maxHealth * 0.2f)
				{
					growTimer += Time.deltaTime;

					var t = growTimer / (growTime / 2f);

					if (t > 1) 
					{
						t = 1;
					}

					if (isGrow) 
					{
						gameObject.transform.localScale = Vector3.Lerp (minScale, maxScale, t);
					} 
					else 
					{
						gameObject.transform.localScale = Vector3.Lerp (maxScale, minScale, t);
					}

					if (t >= 1) 
					{
						growTimer = 0;

						isGrow = !isGrow;
					}
				} 
				else 
				{
					gameObject.transform.localScale = Vector3.one;
				}
			}
		}
    }
}

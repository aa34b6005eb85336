// The start: plays Unity's part for the scripts in src/. It lays out the menu and "Level 1", starts the
// components, feeds frames of input and the contacts physics would report, and prints what the scripts did.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

var menu = new GameObject("Main Menu").AddComponent<MainManu>();
Application.quitting += () => Console.WriteLine("the application quit");
menu.PlayGame();
Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
menu.StartGame();
Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);

var level = new Level();
var player = level.player;
var playerCollider = player.GetComponent<Collider2D>();
Host.Send("Start");

void Step(string what, int frames = 1)
{
    for (int i = 0; i < frames; i++) Host.Frame(0.02f);
    Console.WriteLine($"{what}: velocity {player.rb.velocity}, facing {(player.transform.localScale.x < 0 ? "left" : "right")}, " +
        $"health {player.Health} bar {level.healthbar.fill.color}, snake {level.snake.enemyHealth}, score {level.scoreText.text}, " +
        $"background {level.background.transform.position}, scene {SceneManager.GetActiveScene().name}");
}

// Physics stops the fall on the ground and reports the contact.
void Land()
{
    player.rb.velocity = new Vector2(player.rb.velocity.x, 0);
    player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(level.ground, Vector2.up));
}

Input.axes["Horizontal"] = 1;
Step("walk right", 10);
Land();
Input.buttonsDown.Add("Jump");
Input.buttons.Add("Jump");
Input.keysDown.Add(KeyCode.Space);
Step("jump from the ground");
Input.buttons.Clear();
Step("in the air", 10);
Land();
level.coin.gameObject.SendMessage("OnTriggerEnter2D", playerCollider);
Step("take the coin");
level.spikes.gameObject.SendMessage("OnTriggerEnter2D", playerCollider);
Step("step on the spikes");
Land();
Step("invincibility runs out", 260);
level.snake.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player.gameObject));
Step("bitten by the snake");
while (GameObject.Find("Snake") != null)
{
    player.attactPoint.position = level.snake.transform.position;
    Input.keysDown.Add(KeyCode.E);
    Step("attack the snake");
}
level.camera.transform.position += new Vector3(4, 1);
Step("the camera follows");
level.flag.gameObject.SendMessage("OnTriggerEnter2D", playerCollider);
Step("reach the flag");
menu.Quit();
